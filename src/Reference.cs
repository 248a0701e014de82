/*
 * SOAP client for the tracking service's UpdateVersion operation, which takes a product name, a
 * registration key, a version and a flag for whether the version is sent. It offers three ways to
 * make the same call: blocking, a Begin/End pair, and an event-based Async pair that reports
 * completion through UpdateVersionCompleted. The operation returns nothing, so callers learn only
 * of errors or cancellation.
 */
#pragma warning disable 1591

using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IServiceVerTracker", Namespace="http://tempuri.org/")]
public partial class ServiceVerTracker : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback UpdateVersionOperationCompleted;
    
    /// <remarks/>
    public ServiceVerTracker() {
        // Every call goes to this address unless Url is changed before calling.
        this.Url = "http://updates.example/checking/ServiceVerTracker.svc";
    }
    
    /// <remarks/>
    public event UpdateVersionCompletedEventHandler UpdateVersionCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IServiceVerTracker/UpdateVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void UpdateVersion([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string pname, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string regkey, double ver, [System.Xml.Serialization.XmlIgnoreAttribute()] bool verSpecified) {
        // verSpecified is not serialized itself; when it is false, the ver element is left out of
        // the request.
        this.Invoke("UpdateVersion", new object[] {
                    pname,
                    regkey,
                    ver,
                    verSpecified});
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginUpdateVersion(string pname, string regkey, double ver, bool verSpecified, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("UpdateVersion", new object[] {
                    pname,
                    regkey,
                    ver,
                    verSpecified}, callback, asyncState);
    }
    
    /// <remarks/>
    public void EndUpdateVersion(System.IAsyncResult asyncResult) {
        // Rethrows any exception from the call that BeginUpdateVersion started.
        this.EndInvoke(asyncResult);
    }
    
    /// <remarks/>
    public void UpdateVersionAsync(string pname, string regkey, double ver, bool verSpecified) {
        this.UpdateVersionAsync(pname, regkey, ver, verSpecified, null);
    }
    
    /// <remarks/>
    public void UpdateVersionAsync(string pname, string regkey, double ver, bool verSpecified, object userState) {
        // The callback is created on the first async call and reused after that.
        if ((this.UpdateVersionOperationCompleted == null)) {
            this.UpdateVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateVersionOperationCompleted);
        }
        this.InvokeAsync("UpdateVersion", new object[] {
                    pname,
                    regkey,
                    ver,
                    verSpecified}, this.UpdateVersionOperationCompleted, userState);
    }
    
    /// <summary>
    /// InvokeAsync posts this back through the synchronization context captured when the call
    /// began. If no handler is attached, the outcome, including any error, is dropped.
    /// </summary>
    private void OnUpdateVersionOperationCompleted(object arg) {
        if ((this.UpdateVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Only the error, the cancellation flag and the user state are passed on, because the
            // operation has no result.
            this.UpdateVersionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        // userState must be the object given to UpdateVersionAsync for that call to be cancelled.
        base.CancelAsync(userState);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
public delegate void UpdateVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

#pragma warning restore 1591

// Defines a contract based interface type for: IServiceVerTrackerHttps
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IServiceVerTrackerHttps")]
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

// Defines a web service client for: IServiceVerTrackerHttps
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public partial class ServiceVerTrackerHttpsClient : System.ServiceModel.ClientBase<IServiceVerTrackerHttps>, IServiceVerTrackerHttps {
    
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
