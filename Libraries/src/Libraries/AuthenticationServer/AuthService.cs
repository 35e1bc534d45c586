// SOAP client of the licence server (AuthService), written like the SURIWS and IxvorixService
// proxies: the methods the code calls, plus GetVouchers (StaticMethods.LoadVouchers) and
// GetLicenceType (StaticMethods.RefreshLicenseType). Its address is the setting
// Libraries_AuthenticationServer_AuthService.
namespace Libraries.AuthenticationServer {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthServiceBinding", Namespace="http://203.0.113.10/soap/AuthService")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(VoucherWrapper))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MachinePracticeDetailsWrapper))]
    public class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthService() {
            this.Url = Libraries.Properties.Settings.Default.Libraries_AuthenticationServer_AuthService;
        }

        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetSerialKey", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetSerialKey(string Key, string MachineID) {
            object[] results = this.Invoke("GetSerialKey", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/SpectrumNumberExists", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool SpectrumNumberExists(string Key, string MachineID) {
            object[] results = this.Invoke("SpectrumNumberExists", new object[] {
                        Key,
                        MachineID});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetAccountEmailFromSpectrumNumber", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetAccountEmailFromSpectrumNumber(string Key, string MachineID) {
            object[] results = this.Invoke("GetAccountEmailFromSpectrumNumber", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetAccountEmailFromSerialKey", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetAccountEmailFromSerialKey(string Key, string SerialKey) {
            object[] results = this.Invoke("GetAccountEmailFromSerialKey", new object[] {
                        Key,
                        SerialKey});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/CreateMachine", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string CreateMachine(string Key, string Email, string MachineID, string MachineName, string Version) {
            object[] results = this.Invoke("CreateMachine", new object[] {
                        Key,
                        Email,
                        MachineID,
                        MachineName,
                        Version});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/UserExists", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool UserExists(string Key, string Email) {
            object[] results = this.Invoke("UserExists", new object[] {
                        Key,
                        Email});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/RedeemVoucher", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string RedeemVoucher(string Key, string SerialKey, string MachineID) {
            object[] results = this.Invoke("RedeemVoucher", new object[] {
                        Key,
                        SerialKey,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/TransferLicenseWithTransferKey", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string TransferLicenseWithTransferKey(string Key, string MachineID, string TransferKey) {
            object[] results = this.Invoke("TransferLicenseWithTransferKey", new object[] {
                        Key,
                        MachineID,
                        TransferKey});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetTransferKey", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetTransferKey(string Key, string MachineID) {
            object[] results = this.Invoke("GetTransferKey", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetTransitionsPoints", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetTransitionsPoints(string Key, string MachineID) {
            object[] results = this.Invoke("GetTransitionsPoints", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetCoverExpiryDate", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetCoverExpiryDate(string Key, string MachineID) {
            object[] results = this.Invoke("GetCoverExpiryDate", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/UpdateVersionNumber", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string UpdateVersionNumber(string Key, string MachineID, string Version) {
            object[] results = this.Invoke("UpdateVersionNumber", new object[] {
                        Key,
                        MachineID,
                        Version});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetLicenceType", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetLicenceType(string Key, string MachineID) {
            object[] results = this.Invoke("GetLicenceType", new object[] {
                        Key,
                        MachineID});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetVouchers", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public VoucherWrapper[] GetVouchers(string Key, string Email) {
            object[] results = this.Invoke("GetVouchers", new object[] {
                        Key,
                        Email});
            return ((VoucherWrapper[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/GetMachinePracticeDetails", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public MachinePracticeDetailsWrapper GetMachinePracticeDetails(string Key, string MachineID) {
            object[] results = this.Invoke("GetMachinePracticeDetails", new object[] {
                        Key,
                        MachineID});
            return ((MachinePracticeDetailsWrapper)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://203.0.113.10/auth/services/authservice.php/UpdateMachinePracticeDetails", RequestNamespace="http://203.0.113.10/auth/services/authservice.php", ResponseNamespace="http://203.0.113.10/auth/services/authservice.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string UpdateMachinePracticeDetails(string Key, string MachineID, MachinePracticeDetailsWrapper Details) {
            object[] results = this.Invoke("UpdateMachinePracticeDetails", new object[] {
                        Key,
                        MachineID,
                        Details});
            return ((string)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://203.0.113.10/auth/services/authservice.php")]
    public partial class VoucherWrapper {
        
        public string SerialKey;
        
        public int NumberOfDays;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://203.0.113.10/auth/services/authservice.php")]
    public partial class MachinePracticeDetailsWrapper {
        
        public string PracticeName;
        
        public string PracticeContactNumber;
        
        public string PracticeAddressLine1;
        
        public string PracticeAddressLine2;
        
        public string PracticeAddressLine3;
        
        public string PracticeEmailAddress;
        
        public string PracticeWebsiteUrl;
        
        public string UserFirstName;
        
        public string UserLastName;
        
        public string UserQualifications;
    }
}
