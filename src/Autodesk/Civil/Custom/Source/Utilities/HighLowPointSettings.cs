/*
 * Holds four user-scoped style name settings for high and low points and their labels. They are
 * read and written through one synchronized shared instance, Default.
 */
namespace Autodesk.Civil.Custom.Source.Utilities
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class HighLowPointSettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that threads can share it. Default hands out this
        /// same object every time it is read.
        /// </summary>
        private static HighLowPointSettings defaultInstance = ((HighLowPointSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new HighLowPointSettings())));

        public static HighLowPointSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Each property reads and writes through the settings indexer. A setting that was never
        /// changed returns the value in its DefaultSettingValue attribute, such as "X High Points"
        /// here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("X High Points")]
        public string HighPointStyle
        {
            get
            {
                return (string)(this["HighPointStyle"]);
            }
            set
            {
                this["HighPointStyle"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DR High Points")]
        public string HighPointLabelStyle
        {
            get
            {
                return (string)(this["HighPointLabelStyle"]);
            }
            set
            {
                this["HighPointLabelStyle"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("X Low Points")]
        public string LowPointStyle
        {
            get
            {
                return (string)(this["LowPointStyle"]);
            }
            set
            {
                this["LowPointStyle"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DR Low Points")]
        public string LowPointLabelStyle
        {
            get
            {
                return (string)(this["LowPointLabelStyle"]);
            }
            set
            {
                this["LowPointLabelStyle"] = value;
            }
        }
    }
}
