namespace SupportTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Product : global::System.Configuration.ApplicationSettingsBase {
        
        private static Product defaultInstance = ((Product)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Product())));
        
        public static Product Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%PROGRAMDATA%\\ObsaDex\\<product>\\RegInfo.ini")]
        public string RegInfoPath {
            get {
                return ((string)(this["RegInfoPath"]));
            }
            set {
                this["RegInfoPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<name_of_diag>")]
        public string ProductDiag {
            get {
                return ((string)(this["ProductDiag"]));
            }
            set {
                this["ProductDiag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%LOCALAPPDATA%\\ObsaDex\\<product>\\CrashDumps")]
        public string CrashDumpPath {
            get {
                return ((string)(this["CrashDumpPath"]));
            }
            set {
                this["CrashDumpPath"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n  <string" +
            ">Camtasia 2018</string>\n  <string>Snagit 2019</string>\n  <string>Snagit 2018</s" +
            "tring>\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SupportedApplications {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SupportedApplications"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%APPDATA%\\ObsaDex\\features.json")]
        public string FeaturePath {
            get {
                return ((string)(this["FeaturePath"]));
            }
            set {
                this["FeaturePath"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://supporttool.cloud.vendor.example")]
        public string AzureFuncUri {
            get {
                return ((string)(this["AzureFuncUri"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/api/supportagents")]
        public string AzureSupportAgentsPath {
            get {
                return ((string)(this["AzureSupportAgentsPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/api/SupportSenderProxy")]
        public string AzureSupportProxyPath {
            get {
                return ((string)(this["AzureSupportProxyPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("api.sendthisfile.com")]
        public string SendApiHost {
            get {
                return ((string)(this["SendApiHost"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https")]
        public string SendApiScheme {
            get {
                return ((string)(this["SendApiScheme"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("environment")]
        public string AzureSupportAgentEnvironmentParam {
            get {
                return ((string)(this["AzureSupportAgentEnvironmentParam"]));
            }
            set {
                this["AzureSupportAgentEnvironmentParam"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("debug")]
        public string AzureSupportAgentEnvironmentDebug {
            get {
                return ((string)(this["AzureSupportAgentEnvironmentDebug"]));
            }
            set {
                this["AzureSupportAgentEnvironmentDebug"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("tscsupport")]
        public string ConfigFileExtension {
            get {
                return ((string)(this["ConfigFileExtension"]));
            }
        }
    }
}
