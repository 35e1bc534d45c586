using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Libraries.IxvorixService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IxvorixServiceBinding", Namespace="http://203.0.113.10/soap/IxvorixService")]
    public class IxvorixService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckEmailRegisteredOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckMachineRegisteredOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindPatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddPatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterMachineOperationCompleted;
        
        private System.Threading.SendOrPostCallback TrackSentMailOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public IxvorixService() {
            this.Url = global::Libraries.Properties.Settings.Default.Libraries_IxvorixService_Emailregistered;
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
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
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
        
        public event CheckMachineRegisteredCompletedEventHandler CheckMachineRegisteredCompleted;
        
        public event FindPatientCompletedEventHandler FindPatientCompleted;
        
        public event AddPatientCompletedEventHandler AddPatientCompleted;
        
        public event RegisterEmailCompletedEventHandler RegisterEmailCompleted;
        
        public event RegisterMachineCompletedEventHandler RegisterMachineCompleted;
        
        public event TrackSentMailCompletedEventHandler TrackSentMailCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/CheckEmailRegistered", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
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
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/CheckMachineRegistered", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string CheckMachineRegistered(string UserKey, string MachineID) {
            object[] results = this.Invoke("CheckMachineRegistered", new object[] {
                        UserKey,
                        MachineID});
            return ((string)(results[0]));
        }
        
        public void CheckMachineRegisteredAsync(string UserKey, string MachineID) {
            this.CheckMachineRegisteredAsync(UserKey, MachineID, null);
        }
        
        public void CheckMachineRegisteredAsync(string UserKey, string MachineID, object userState) {
            if ((this.CheckMachineRegisteredOperationCompleted == null)) {
                this.CheckMachineRegisteredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckMachineRegisteredOperationCompleted);
            }
            this.InvokeAsync("CheckMachineRegistered", new object[] {
                        UserKey,
                        MachineID}, this.CheckMachineRegisteredOperationCompleted, userState);
        }
        
        private void OnCheckMachineRegisteredOperationCompleted(object arg) {
            if ((this.CheckMachineRegisteredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckMachineRegisteredCompleted(this, new CheckMachineRegisteredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/FindPatient", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string FindPatient(string UserKey, string UserID, string Email, string Name) {
            object[] results = this.Invoke("FindPatient", new object[] {
                        UserKey,
                        UserID,
                        Email,
                        Name});
            return ((string)(results[0]));
        }
        
        public void FindPatientAsync(string UserKey, string UserID, string Email, string Name) {
            this.FindPatientAsync(UserKey, UserID, Email, Name, null);
        }
        
        public void FindPatientAsync(string UserKey, string UserID, string Email, string Name, object userState) {
            if ((this.FindPatientOperationCompleted == null)) {
                this.FindPatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindPatientOperationCompleted);
            }
            this.InvokeAsync("FindPatient", new object[] {
                        UserKey,
                        UserID,
                        Email,
                        Name}, this.FindPatientOperationCompleted, userState);
        }
        
        private void OnFindPatientOperationCompleted(object arg) {
            if ((this.FindPatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindPatientCompleted(this, new FindPatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/AddPatient", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string AddPatient(string UserKey, string UserID, string Email, string Name, string ReferenceCode) {
            object[] results = this.Invoke("AddPatient", new object[] {
                        UserKey,
                        UserID,
                        Email,
                        Name,
                        ReferenceCode});
            return ((string)(results[0]));
        }
        
        public void AddPatientAsync(string UserKey, string UserID, string Email, string Name, string ReferenceCode) {
            this.AddPatientAsync(UserKey, UserID, Email, Name, ReferenceCode, null);
        }
        
        public void AddPatientAsync(string UserKey, string UserID, string Email, string Name, string ReferenceCode, object userState) {
            if ((this.AddPatientOperationCompleted == null)) {
                this.AddPatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddPatientOperationCompleted);
            }
            this.InvokeAsync("AddPatient", new object[] {
                        UserKey,
                        UserID,
                        Email,
                        Name,
                        ReferenceCode}, this.AddPatientOperationCompleted, userState);
        }
        
        private void OnAddPatientOperationCompleted(object arg) {
            if ((this.AddPatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddPatientCompleted(this, new AddPatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/RegisterEmail", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string RegisterEmail(string UserKey, string Email, string Password, string Description) {
            object[] results = this.Invoke("RegisterEmail", new object[] {
                        UserKey,
                        Email,
                        Password,
                        Description});
            return ((string)(results[0]));
        }
        
        public void RegisterEmailAsync(string UserKey, string Email, string Password, string Description) {
            this.RegisterEmailAsync(UserKey, Email, Password, Description, null);
        }
        
        public void RegisterEmailAsync(string UserKey, string Email, string Password, string Description, object userState) {
            if ((this.RegisterEmailOperationCompleted == null)) {
                this.RegisterEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterEmailOperationCompleted);
            }
            this.InvokeAsync("RegisterEmail", new object[] {
                        UserKey,
                        Email,
                        Password,
                        Description}, this.RegisterEmailOperationCompleted, userState);
        }
        
        private void OnRegisterEmailOperationCompleted(object arg) {
            if ((this.RegisterEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterEmailCompleted(this, new RegisterEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/RegisterMachine", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string RegisterMachine(string UserKey, string Email, string Password, string MachineID, string MachineName) {
            object[] results = this.Invoke("RegisterMachine", new object[] {
                        UserKey,
                        Email,
                        Password,
                        MachineID,
                        MachineName});
            return ((string)(results[0]));
        }
        
        public void RegisterMachineAsync(string UserKey, string Email, string Password, string MachineID, string MachineName) {
            this.RegisterMachineAsync(UserKey, Email, Password, MachineID, MachineName, null);
        }
        
        public void RegisterMachineAsync(string UserKey, string Email, string Password, string MachineID, string MachineName, object userState) {
            if ((this.RegisterMachineOperationCompleted == null)) {
                this.RegisterMachineOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterMachineOperationCompleted);
            }
            this.InvokeAsync("RegisterMachine", new object[] {
                        UserKey,
                        Email,
                        Password,
                        MachineID,
                        MachineName}, this.RegisterMachineOperationCompleted, userState);
        }
        
        private void OnRegisterMachineOperationCompleted(object arg) {
            if ((this.RegisterMachineCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterMachineCompleted(this, new RegisterMachineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php/TrackSentMail", RequestNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php", ResponseNamespace="http://203.0.113.10/connectors/services/ixvorixservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string TrackSentMail(string UserKey, string UserID, string MachineID, string TransactionID, string PaitenID) {
            object[] results = this.Invoke("TrackSentMail", new object[] {
                        UserKey,
                        UserID,
                        MachineID,
                        TransactionID,
                        PaitenID});
            return ((string)(results[0]));
        }
        
        public void TrackSentMailAsync(string UserKey, string UserID, string MachineID, string TransactionID, string PaitenID) {
            this.TrackSentMailAsync(UserKey, UserID, MachineID, TransactionID, PaitenID, null);
        }
        
        public void TrackSentMailAsync(string UserKey, string UserID, string MachineID, string TransactionID, string PaitenID, object userState) {
            if ((this.TrackSentMailOperationCompleted == null)) {
                this.TrackSentMailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTrackSentMailOperationCompleted);
            }
            this.InvokeAsync("TrackSentMail", new object[] {
                        UserKey,
                        UserID,
                        MachineID,
                        TransactionID,
                        PaitenID}, this.TrackSentMailOperationCompleted, userState);
        }
        
        private void OnTrackSentMailOperationCompleted(object arg) {
            if ((this.TrackSentMailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TrackSentMailCompleted(this, new TrackSentMailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
