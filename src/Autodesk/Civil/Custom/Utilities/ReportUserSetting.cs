using System;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// The client and owner details that reports print, read from the user's profile: section
    /// Reports\Client or Reports\Owner, one property per key (Contact, Company, Prepared By,
    /// Address 1, ...).
    /// </summary>
    public class ReportUserSetting
    {
        private const string ProfileSection = "Reports";

        /// <summary>
        /// The value of the key in the section, or an empty string when it was never set.
        /// </summary>
        public string GetSettingValue(string section, string key)
        {
            using (IConfigurationSection oCfgSettings = Application.UserConfigurationManager.OpenCurrentProfile())
            {
                string sPath = ProfileSection + @"\" + section;
                if (!oCfgSettings.ContainsSubsection(sPath))
                {
                    return "";
                }
                using (IConfigurationSection oSection = oCfgSettings.OpenSubsection(sPath))
                {
                    return Convert.ToString(oSection.ReadProperty(key, ""));
                }
            }
        }
    }
}
