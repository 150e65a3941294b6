// Stand-in for the host's version control framework (TELVEVIO.CCW.VersionControlFramework): only the members this library calls.
using System;

namespace TELVEVIO.CCW.VersionControlFramework
{
    /// <summary>
    /// Marks a class as a file loader of a category, to be found by a FileLoaderManager
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class FileLoaderExportAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the category of the loader.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the name of the loader.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version of the loader.
        /// </summary>
        public string Version { get; set; }
    }
}
