namespace Libraries.SURIWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SURIDataServiceBinding", Namespace="http://203.0.113.10/soap/SURIDataService")]
    public class SURIDataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckEmailRegisteredOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadDataOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public SURIDataService() {
            this.Url = Libraries.Properties.Settings.Default.Libraries_SURIWS_SURIDataService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if (((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event CheckEmailRegisteredCompletedEventHandler CheckEmailRegisteredCompleted;
        
        public event UploadDataCompletedEventHandler UploadDataCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/suri/services/suriws.php/CheckEmailRegistered", RequestNamespace="http://203.0.113.10/suri/services/suriws.php", ResponseNamespace="http://203.0.113.10/suri/services/suriws.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string CheckEmailRegistered(string UserKey, string Email) {
            object[] results = this.Invoke("CheckEmailRegistered", new object[] {
                        UserKey,
                        Email});
            return ((string)(results[0]));
        }
        
        public void CheckEmailRegisteredAsync(string UserKey, string Email) {
            this.CheckEmailRegisteredAsync(UserKey, Email, null);
        }
        
        public void CheckEmailRegisteredAsync(string UserKey, string Email, object userState) {
            if ((this.CheckEmailRegisteredOperationCompleted == null)) {
                this.CheckEmailRegisteredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckEmailRegisteredOperationCompleted);
            }
            this.InvokeAsync("CheckEmailRegistered", new object[] {
                        UserKey,
                        Email}, this.CheckEmailRegisteredOperationCompleted, userState);
        }
        
        private void OnCheckEmailRegisteredOperationCompleted(object arg) {
            if ((this.CheckEmailRegisteredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckEmailRegisteredCompleted(this, new CheckEmailRegisteredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/suri/services/suriws.php/UploadData", RequestNamespace="http://203.0.113.10/suri/services/suriws.php", ResponseNamespace="http://203.0.113.10/suri/services/suriws.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string UploadData(string UserKey, string AccountEmail, string MachineID, string UsageData) {
            object[] results = this.Invoke("UploadData", new object[] {
                        UserKey,
                        AccountEmail,
                        MachineID,
                        UsageData});
            return ((string)(results[0]));
        }
        
        public void UploadDataAsync(string UserKey, string AccountEmail, string MachineID, string UsageData) {
            this.UploadDataAsync(UserKey, AccountEmail, MachineID, UsageData, null);
        }
        
        public void UploadDataAsync(string UserKey, string AccountEmail, string MachineID, string UsageData, object userState) {
            if ((this.UploadDataOperationCompleted == null)) {
                this.UploadDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadDataOperationCompleted);
            }
            this.InvokeAsync("UploadData", new object[] {
                        UserKey,
                        AccountEmail,
                        MachineID,
                        UsageData}, this.UploadDataOperationCompleted, userState);
        }
        
        private void OnUploadDataOperationCompleted(object arg) {
            if ((this.UploadDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadDataCompleted(this, new UploadDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
