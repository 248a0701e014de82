// Defines a contract based interface type for: IServiceVerTrackerHttps
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IServiceVerTrackerHttps")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface IServiceVerTrackerHttps {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceVerTrackerHttps/UpdateVersion", ReplyAction="http://tempuri.org/IServiceVerTrackerHttps/UpdateVersionResponse")]
    void UpdateVersion(string pname, string regkey, double ver);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceVerTrackerHttps/UpdateVersion", ReplyAction="http://tempuri.org/IServiceVerTrackerHttps/UpdateVersionResponse")]
    System.Threading.Tasks.Task UpdateVersionAsync(string pname, string regkey, double ver);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceVerTrackerHttps/Ucl", ReplyAction="http://tempuri.org/IServiceVerTrackerHttps/UclResponse")]
    void Ucl(string prodkey, int fyId, int periodId, int gstr1, int gstr3b, int gstr4, int itc4);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceVerTrackerHttps/Ucl", ReplyAction="http://tempuri.org/IServiceVerTrackerHttps/UclResponse")]
    System.Threading.Tasks.Task UclAsync(string prodkey, int fyId, int periodId, int gstr1, int gstr3b, int gstr4, int itc4);
}
