// Stand-in for the CAD host's user profile (Autodesk.AutoCAD.ApplicationServices): sections of
// named properties, kept in ~/.cadhost/profile.xml so that settings survive a restart. A section's
// path joins its names with backslashes (Dialogs\PointSearch).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static UserConfigurationManager UserConfigurationManager => Core.Application.UserConfigurationManager;
    }

    public class UserConfigurationManager
    {
        internal UserConfigurationManager()
        {
        }

        internal static string FileName { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cadhost", "profile.xml");

        public IConfigurationSection OpenCurrentProfile() => new ConfigurationSection("");
    }

    public interface IConfigurationSection : IDisposable
    {
        bool ContainsSubsection(string name);
        IConfigurationSection CreateSubsection(string name);
        IConfigurationSection OpenSubsection(string name);
        object ReadProperty(string name, object defaultValue);
        void WriteProperty(string name, object value);
    }

    internal class ConfigurationSection : IConfigurationSection
    {
        private readonly string m_path;

        internal ConfigurationSection(string path)
        {
            m_path = path;
        }

        private string Child(string name) => m_path.Length == 0 ? name : m_path + "\\" + name;

        private static XElement Load() => File.Exists(UserConfigurationManager.FileName) ? XElement.Load(UserConfigurationManager.FileName) : new XElement("Profile");

        private static XElement Find(XElement profile, string path) =>
            profile.Elements("Section").FirstOrDefault(s => string.Equals((string)s.Attribute("Name"), path, StringComparison.OrdinalIgnoreCase));

        public bool ContainsSubsection(string name)
        {
            string path = Child(name);
            return Load().Elements("Section").Any(s => ((string)s.Attribute("Name")).StartsWith(path, StringComparison.OrdinalIgnoreCase)
                && (((string)s.Attribute("Name")).Length == path.Length || ((string)s.Attribute("Name"))[path.Length] == '\\'));
        }

        /// <summary>
        /// In this stub nothing is stored until a property is written, so ContainsSubsection stays
        /// false for a section only created here, unlike AutoCAD, which creates the key at once.
        /// </summary>
        public IConfigurationSection CreateSubsection(string name) => new ConfigurationSection(Child(name));

        public IConfigurationSection OpenSubsection(string name)
        {
            if (!ContainsSubsection(name))
                throw new Runtime.Exception(Runtime.ErrorStatus.KeyNotFound, Child(name));
            return new ConfigurationSection(Child(name));
        }

        public object ReadProperty(string name, object defaultValue)
        {
            XElement property = Find(Load(), m_path)?.Elements("Property").FirstOrDefault(p => (string)p.Attribute("Name") == name);
            // In this stub every value comes back as the string Convert.ToString made of it, so a
            // number written is read back as text, unlike AutoCAD, whose registry-backed profile
            // returns the type that was written.
            return property == null ? defaultValue : (string)property.Attribute("Value");
        }

        public void WriteProperty(string name, object value)
        {
            XElement profile = Load();
            XElement section = Find(profile, m_path);
            if (section == null)
                profile.Add(section = new XElement("Section", new XAttribute("Name", m_path)));
            section.Elements("Property").Where(p => (string)p.Attribute("Name") == name).Remove();
            section.Add(new XElement("Property", new XAttribute("Name", name), new XAttribute("Value", Convert.ToString(value))));
            Directory.CreateDirectory(Path.GetDirectoryName(UserConfigurationManager.FileName));
            profile.Save(UserConfigurationManager.FileName);
        }

        public void Dispose()
        {
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static UserConfigurationManager UserConfigurationManager { get; } = new UserConfigurationManager();
    }
}
