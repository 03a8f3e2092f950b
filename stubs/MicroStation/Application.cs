// Stand-in for MicroStation's automation API (Bentley.Interop.MicroStationDGN): the application,
// its workspace's configuration variables (here the process's environment variables) and quitting.
using System;

namespace Bentley.Interop.MicroStationDGN
{
    public class Application
    {
        public Workspace ActiveWorkspace { get; } = new Workspace();

        /// <summary>Nothing runs behind the stand-in, so there is nothing to end.</summary>
        public void Quit()
        {
        }
    }

    public class Workspace
    {
        public string ConfigurationVariableValue(string configurationVariable, bool expand)
        {
            string value = Environment.GetEnvironmentVariable(configurationVariable) ?? string.Empty;
            return expand ? Environment.ExpandEnvironmentVariables(value) : value;
        }
    }
}
