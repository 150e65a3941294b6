using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TELVEVIO.CCW.DataAccessor;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader;
using Xunit;

// The loader keeps its read offset in a static field, so data sources are never loaded in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELVEVIO.CCW.MSP.XamlConfig.Tests
{
    /// <summary>
    /// Plays the host: definition files, and the host's components that the loader is handed
    /// </summary>
    internal static class TestHost
    {
        /// <summary>
        /// Writes a definition with the given Member elements and, unless null, Enum elements to a temporary file
        /// </summary>
        public static string WriteDefinition(string members, string enums = null)
        {
            string file = Path.Combine(Path.GetTempPath(), "definition-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<ConfigDataDefinition xmlns=\"ConfigDataDefinition\" Version=\"1.0\">\n"
                + "<Members>" + members + "</Members>\n"
                + (enums == null ? string.Empty : "<Enums>" + enums + "</Enums>\n")
                + "</ConfigDataDefinition>\n");
            return file;
        }

        /// <summary>
        /// Gets the loader of a file as the host does
        /// </summary>
        public static XamlDataSourceLoader GetLoader(string file)
        {
            return (XamlDataSourceLoader)new DataSourceLoaderFactory().GetFileLoader(file);
        }

        /// <summary>
        /// The host's resource manager: texts by LCID, -1 for the fallback
        /// </summary>
        internal class ResMgr : IPkgResMgr
        {
            public Dictionary<int, Dictionary<string, string>> Texts = new Dictionary<int, Dictionary<string, string>>();

            public IEnumerable<int> SupportedLCIDs
            {
                get { return Texts.Keys; }
            }

            public string GetString(string id, CultureInfo ci)
            {
                return Texts[ci == null ? -1 : ci.LCID][id];
            }
        }

        /// <summary>
        /// The host's data accessor: one buffer of config data
        /// </summary>
        internal class Accessor : IConfigDataAccessor
        {
            public byte[] Buffer;

            public object GetConfigItemValue(string id)
            {
                return Buffer;
            }
        }

        /// <summary>
        /// The host's logger: keeps the errors
        /// </summary>
        internal class Logger : ICCWLogger
        {
            public List<string> Errors = new List<string>();

            public void Error(string message)
            {
                Errors.Add(message);
            }
        }
    }
}
