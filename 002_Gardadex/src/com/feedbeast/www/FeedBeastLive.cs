namespace Gardadex.com.feedbeast.www {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1378")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FeedBeastLiveSoap", Namespace="http://tempuri.org/")]
    public partial class FeedBeastLive : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GenerateKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestUnlockOperationCompleted;
        
        public FeedBeastLive() {
            this.Url = global::Gardadex.Properties.Settings.Default.Gardadex_com_feedbeast_www_FeedBeastLive;
        }
        
        public event GenerateKeyCompletedEventHandler GenerateKeyCompleted;
        
        public event RetrieveKeyCompletedEventHandler RetrieveKeyCompleted;
        
        public event RequestUnlockCompletedEventHandler RequestUnlockCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GenerateKey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GenerateKeyResult GenerateKey(string invoice_id, string serial_no, out string license_key) {
            object[] results = this.Invoke("GenerateKey", new object[] {
                        invoice_id,
                        serial_no});
            license_key = ((string)(results[1]));
            return ((GenerateKeyResult)(results[0]));
        }
        
        public void GenerateKeyAsync(string invoice_id, string serial_no, object userState) {
            if ((this.GenerateKeyOperationCompleted == null)) {
                this.GenerateKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateKeyOperationCompleted);
            }
            this.InvokeAsync("GenerateKey", new object[] {
                        invoice_id,
                        serial_no}, this.GenerateKeyOperationCompleted, userState);
        }
        
        private void OnGenerateKeyOperationCompleted(object arg) {
            if ((this.GenerateKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateKeyCompleted(this, new GenerateKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RetrieveKey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetrieveKeyResult RetrieveKey(string invoice_id, string serial_no, out string license_key) {
            object[] results = this.Invoke("RetrieveKey", new object[] {
                        invoice_id,
                        serial_no});
            license_key = ((string)(results[1]));
            return ((RetrieveKeyResult)(results[0]));
        }
        
        public void RetrieveKeyAsync(string invoice_id, string serial_no, object userState) {
            if ((this.RetrieveKeyOperationCompleted == null)) {
                this.RetrieveKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveKeyOperationCompleted);
            }
            this.InvokeAsync("RetrieveKey", new object[] {
                        invoice_id,
                        serial_no}, this.RetrieveKeyOperationCompleted, userState);
        }
        
        private void OnRetrieveKeyOperationCompleted(object arg) {
            if ((this.RetrieveKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveKeyCompleted(this, new RetrieveKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RequestUnlock", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RequestUnlockResult RequestUnlock(string invoice_id, string serial_no, string message) {
            object[] results = this.Invoke("RequestUnlock", new object[] {
                        invoice_id,
                        serial_no,
                        message});
            return ((RequestUnlockResult)(results[0]));
        }
        
        public void RequestUnlockAsync(string invoice_id, string serial_no, string message, object userState) {
            if ((this.RequestUnlockOperationCompleted == null)) {
                this.RequestUnlockOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestUnlockOperationCompleted);
            }
            this.InvokeAsync("RequestUnlock", new object[] {
                        invoice_id,
                        serial_no,
                        message}, this.RequestUnlockOperationCompleted, userState);
        }
        
        private void OnRequestUnlockOperationCompleted(object arg) {
            if ((this.RequestUnlockCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RequestUnlockCompleted(this, new RequestUnlockCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicenseInformation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLicenseInformation(string invoice_id) {
            object[] results = this.Invoke("GetLicenseInformation", new object[] {
                        invoice_id});
            return ((string)(results[0]));
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1378")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum GenerateKeyResult {
        Success,
        KeyPending,
        OrderNotConfirmed,
        KeyRejected,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1378")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum RetrieveKeyResult {
        Success,
        KeyNotFound,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1378")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum RequestUnlockResult {
        Success,
        InternalError,
        LicenseNotFound,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1378")]
    public delegate void GenerateKeyCompletedEventHandler(object sender, GenerateKeyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1378")]
    public delegate void RetrieveKeyCompletedEventHandler(object sender, RetrieveKeyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1378")]
    public delegate void RequestUnlockCompletedEventHandler(object sender, RequestUnlockCompletedEventArgs e);
}
