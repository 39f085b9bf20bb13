namespace Gardadex.com.feedbeast.www {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1378")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RetrieveKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RetrieveKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RetrieveKeyResult Result {
            get {
                RaiseExceptionIfNecessary();
                return ((RetrieveKeyResult)(this.results[0]));
            }
        }
        
        public string license_key {
            get {
                RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
}
