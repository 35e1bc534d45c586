namespace Libraries.Properties
{
    /// <summary>
    /// Addresses of the servers the code names. Each default is the code's original address; the
    /// application's .config (Spectrum.exe.config, from Spectrum/App.config) points each one
    /// at its stand-in on 127.0.0.1.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/suri/services/suriws.php")]
        public string Libraries_SURIWS_SURIDataService
        {
            get
            {
                return ((string)(this["Libraries_SURIWS_SURIDataService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/connectors/services/ixvorixservice.php")]
        public string Libraries_IxvorixService_Emailregistered
        {
            get
            {
                return ((string)(this["Libraries_IxvorixService_Emailregistered"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/auth/services/authservice.php")]
        public string Libraries_AuthenticationServer_AuthService
        {
            get
            {
                return ((string)(this["Libraries_AuthenticationServer_AuthService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://live.pmailer.net/api/1.0/")]
        public string Libraries_pMailer_iPMailer
        {
            get
            {
                return ((string)(this["Libraries_pMailer_iPMailer"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://live.everlytic.net/api/2.0/xmlrpc")]
        public string Libraries_pMailer_iPMailer2
        {
            get
            {
                return ((string)(this["Libraries_pMailer_iPMailer2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mail.vendor.example")]
        public string Reporting_MailSender_SmtpHost
        {
            get
            {
                return ((string)(this["Reporting_MailSender_SmtpHost"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int Reporting_MailSender_SmtpPort
        {
            get
            {
                return ((int)(this["Reporting_MailSender_SmtpPort"]));
            }
        }
    }
}
