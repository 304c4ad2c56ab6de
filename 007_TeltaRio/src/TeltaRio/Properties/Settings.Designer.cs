namespace TeltaRio.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForOpenFile {
            get {
                return ((string)(this["InitialPathForOpenFile"]));
            }
            set {
                this["InitialPathForOpenFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForNewProject {
            get {
                return ((string)(this["InitialPathForNewProject"]));
            }
            set {
                this["InitialPathForNewProject"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForOpenExcelFile {
            get {
                return ((string)(this["InitialPathForOpenExcelFile"]));
            }
            set {
                this["InitialPathForOpenExcelFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForOpenToolFile {
            get {
                return ((string)(this["InitialPathForOpenToolFile"]));
            }
            set {
                this["InitialPathForOpenToolFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForSaveFolder {
            get {
                return ((string)(this["InitialPathForSaveFolder"]));
            }
            set {
                this["InitialPathForSaveFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GridBackColor {
            get {
                return ((global::System.Drawing.Color)(this["GridBackColor"]));
            }
            set {
                this["GridBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Navy")]
        public global::System.Drawing.Color HeaderBackColor {
            get {
                return ((global::System.Drawing.Color)(this["HeaderBackColor"]));
            }
            set {
                this["HeaderBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gainsboro")]
        public global::System.Drawing.Color HeaderForeColor {
            get {
                return ((global::System.Drawing.Color)(this["HeaderForeColor"]));
            }
            set {
                this["HeaderForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WhiteSmoke")]
        public global::System.Drawing.Color RowBackColor {
            get {
                return ((global::System.Drawing.Color)(this["RowBackColor"]));
            }
            set {
                this["RowBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color RowForeColor {
            get {
                return ((global::System.Drawing.Color)(this["RowForeColor"]));
            }
            set {
                this["RowForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lavender")]
        public global::System.Drawing.Color RowAltBackColor {
            get {
                return ((global::System.Drawing.Color)(this["RowAltBackColor"]));
            }
            set {
                this["RowAltBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color RowAltForeCiolor {
            get {
                return ((global::System.Drawing.Color)(this["RowAltForeCiolor"]));
            }
            set {
                this["RowAltForeCiolor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int NumberOfRowsInPage {
            get {
                return ((int)(this["NumberOfRowsInPage"]));
            }
            set {
                this["NumberOfRowsInPage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CommonBGColor {
            get {
                return ((bool)(this["CommonBGColor"]));
            }
            set {
                this["CommonBGColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForBackup {
            get {
                return ((string)(this["InitialPathForBackup"]));
            }
            set {
                this["InitialPathForBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialPathForDBstructureXML {
            get {
                return ((string)(this["InitialPathForDBstructureXML"]));
            }
            set {
                this["InitialPathForDBstructureXML"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Xceed.Chart.Standard.View ChartViewSettings {
            get {
                return ((global::Xceed.Chart.Standard.View)(this["ChartViewSettings"]));
            }
            set {
                this["ChartViewSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.ArrayList ChartCtrlButtons {
            get {
                return ((global::System.Collections.ArrayList)(this["ChartCtrlButtons"]));
            }
            set {
                this["ChartCtrlButtons"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DeleteFilesFromSDAfterConversion {
            get {
                return ((bool)(this["DeleteFilesFromSDAfterConversion"]));
            }
            set {
                this["DeleteFilesFromSDAfterConversion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastExpressConversionFolder {
            get {
                return ((string)(this["LastExpressConversionFolder"]));
            }
            set {
                this["LastExpressConversionFolder"] = value;
            }
        }
    }
}
