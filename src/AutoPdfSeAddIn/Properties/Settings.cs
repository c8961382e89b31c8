using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;


namespace AutoPdfSeAddIn.Properties
{
    [CompilerGenerated()]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = (Settings)(ApplicationSettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
