namespace Pelralix.TradeTiger.AddScrip.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }

        private static Settings defaultInstance = ((Settings)(global::A.DBB.A(global::A.EBB.A())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
