// Defines a web service client for: IServiceVerTrackerHttps
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class ServiceVerTrackerHttpsClient : System.ServiceModel.ClientBase<IServiceVerTrackerHttps>, IServiceVerTrackerHttps {
    
    public ServiceVerTrackerHttpsClient() {
    }
    
    public ServiceVerTrackerHttpsClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public ServiceVerTrackerHttpsClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceVerTrackerHttpsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceVerTrackerHttpsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }


    public void UpdateVersion(string pname, string regkey, double ver) {
        base.Channel.UpdateVersion(pname, regkey, ver);
    }
    
    public System.Threading.Tasks.Task UpdateVersionAsync(string pname, string regkey, double ver) {
        return base.Channel.UpdateVersionAsync(pname, regkey, ver);
    }
    
    public void Ucl(string prodkey, int fyId, int periodId, int gstr1, int gstr3b, int gstr4, int itc4) {
        base.Channel.Ucl(prodkey, fyId, periodId, gstr1, gstr3b, gstr4, itc4);
    }
    
    public System.Threading.Tasks.Task UclAsync(string prodkey, int fyId, int periodId, int gstr1, int gstr3b, int gstr4, int itc4) {
        return base.Channel.UclAsync(prodkey, fyId, periodId, gstr1, gstr3b, gstr4, itc4);
    }
}
