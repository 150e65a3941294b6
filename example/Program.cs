/*
 * Drives a config data definition through the library from the command line. It picks a loader for
 * DEFINITION, lists the member names and enum string IDs, and validates the definition. It then
 * binds data sources to the bytes of BUFFER with the texts of STRINGS, applies each NAME=VALUE
 * edit, and prints whether the data changed and the final bytes. The nested classes are the host
 * side the loader calls back into. Main returns 1 at the first failing step; a failing edit is
 * only reported, so the result stays 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using TELVEVIO.CCW.DataAccessor;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.Exception;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.Validation.Base;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader;
using TELVEVIO.CCW.VersionControlFramework;

namespace TELVEVIO.CCW.MSP.Example
{
    /// <summary>
    /// Does the host's part: gets the loader of a config data definition, validates the definition,
    /// binds its data sources to the config data and edits them.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The || stops before Take when there are fewer than three arguments; only the three
            // paths must be existing files, the edits after them are free text.
            if (args.Length < 3 || !args.Take(3).All(File.Exists))
            {
                Console.WriteLine("usage: dotnet run --project example -- DEFINITION BUFFER STRINGS [NAME=VALUE ...]");
                return 1;
            }

            string definition = args[0];
            byte[] buffer = File.ReadAllBytes(args[1]);
            // Each line is split at its first '=', so MODE_ON=On=1 gives key MODE_ON and text
            // On=1; lines without '=' are skipped, and a repeated key makes ToDictionary throw.
            Dictionary<string, string> strings = File.ReadAllLines(args[2])
                .Where(line => line.Contains('='))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));

            // 1. the loader
            IFileLoader fileLoader = new DataSourceLoaderFactory().GetFileLoader(definition);
            if (fileLoader == null)
            {
                Console.WriteLine("No loader accepts {0}.", definition);
                return 1;
            }

            Console.WriteLine("Loader: {0}", fileLoader.GetType().Name);
            // The cast relies on the chosen loader also implementing IXamlDataSourceLoader; the
            // two listings below read only the definition, not the buffer.
            IXamlDataSourceLoader loader = (IXamlDataSourceLoader)fileLoader;

            // 2. the member names and enum string IDs
            Console.WriteLine("Member names:");
            foreach (string name in loader.LoadXamlDataSourceName(definition))
            {
                Console.WriteLine("  {0}", name);
            }

            Console.WriteLine("Enum string IDs:");
            foreach (string stringID in loader.LoadXamlDataSourceStringID(definition))
            {
                Console.WriteLine("  {0}", stringID);
            }

            // 3. the structure
            List<ValidationIssue> issues = fileLoader.Load(definition).Validate(new ConsoleLogger(), definition).ToList();
            // ConsoleLogger receives each issue too, so an issue appears on standard error as well
            // as in this listing.
            Console.WriteLine("Validation issues: {0}", issues.Count);
            foreach (ValidationIssue issue in issues)
            {
                Console.WriteLine("  {0}", issue.Description);
                Console.WriteLine("    Solution: {0}", issue.Solution);
            }

            if (issues.Count > 0)
            {
                return 1;
            }

            // 4. the values
            bool changed = false;
            List<IXamlDataSource> dataSources;
            try
            {
                // The dirty action sets changed once an edit alters the data; a null result,
                // meaning no config data is available, becomes an empty list. BufferAccessor hands
                // out the buffer array itself, and the tests show edits written into that array,
                // so the final dump shows them.
                dataSources = (loader.LoadXamlDataSource(definition, new TextResMgr(strings), new BufferAccessor(buffer),
                    () => changed = true) ?? Enumerable.Empty<IXamlDataSource>()).ToList();
            }
            catch (XamlConfigDataStructException ex)
            {
                // Thrown, among other cases, when the buffer is empty or shorter than the members
                // need.
                Console.WriteLine("The config data does not fit the definition: {0}", ex.Message);
                return 1;
            }

            Console.WriteLine("Values:");
            foreach (IXamlDataSource dataSource in dataSources)
            {
                PrintValue(dataSource);
            }

            // 5. the edits
            Console.WriteLine("Edits:");
            foreach (string edit in args.Skip(3))
            {
                // For Speed=-2, split is 5, giving name Speed and value -2; without '=', split is
                // -1, so the whole edit is both the name and, through Substring(0), the value.
                int split = edit.IndexOf('=');
                string name = split < 0 ? edit : edit.Substring(0, split);
                // A definition that passed validation has no repeated names, so the first match is
                // the only one.
                IXamlDataSource dataSource = dataSources.FirstOrDefault(source => source.Name == name);
                if (dataSource == null)
                {
                    Console.WriteLine("  {0}: no such data source", name);
                    continue;
                }

                try
                {
                    // The data source converts the string: a blank string for a BIT member throws
                    // and is caught below, while fast for an INT member leaves the value unchanged
                    // without an exception.
                    dataSource.Value = edit.Substring(split + 1);
                    PrintValue(dataSource);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine("  {0}: {1}", name, ex.Message);
                }
            }

            // 6. the result
            Console.WriteLine("Data changed: {0}", changed);
            // Prints the bytes as space-separated hex pairs, such as FE 51 32 00.
            Console.WriteLine("Buffer: {0}", BitConverter.ToString(buffer).Replace("-", " "));
            return 0;
        }

        /// <summary>
        /// Prints a data source's value and its validation message, if any
        /// </summary>
        private static void PrintValue(IXamlDataSource dataSource)
        {
            // The indexer gives null when no Min, Max or Enum rule is broken or the member is
            // hidden, else a message such as The value must be between -100 and 100.
            string message = ((IDataErrorInfo)dataSource)["Value"];
            Console.WriteLine("  {0} = {1}{2}", dataSource.Name, dataSource.Value, message == null ? string.Empty : "  (" + message + ")");
        }

        /// <summary>
        /// The host's resource manager: the texts of the STRINGS file, as the fallback language
        /// </summary>
        private class TextResMgr : IPkgResMgr
        {
            private readonly Dictionary<string, string> texts;

            public TextResMgr(Dictionary<string, string> texts)
            {
                this.texts = texts;
            }

            public IEnumerable<int> SupportedLCIDs
            {
                // Only the fallback -1 is listed, and GetString ignores its culture, so every
                // culture sees the same STRINGS texts.
                get { return new[] { -1 }; }
            }

            public string GetString(string id, CultureInfo ci)
            {
                string text;
                // An id missing from STRINGS is returned as its own text, so such an enum value
                // displays its string ID.
                return texts.TryGetValue(id, out text) ? text : id;
            }
        }

        /// <summary>
        /// The host's data accessor: the bytes of the BUFFER file
        /// </summary>
        private class BufferAccessor : IConfigDataAccessor
        {
            private readonly byte[] buffer;

            public BufferAccessor(byte[] buffer)
            {
                this.buffer = buffer;
            }

            public object GetConfigItemValue(string id)
            {
                // Every id gets the same whole buffer; the id is not looked at.
                return buffer;
            }
        }

        /// <summary>
        /// The host's logger: errors go to standard error
        /// </summary>
        private class ConsoleLogger : ICCWLogger
        {
            public void Error(string message)
            {
                Console.Error.WriteLine(message);
            }
        }
    }
}
