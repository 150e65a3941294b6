// Stand-in for the host's version control framework (TELVEVIO.CCW.VersionControlFramework): only the members this library calls.
using System;
using System.Reflection;
using TELVEVIO.CCW.Logger;

namespace TELVEVIO.CCW.VersionControlFramework
{
    /// <summary>
    /// Finds the file loaders of a category in a catalog assembly
    /// </summary>
    public abstract class FileLoaderManager
    {
        /// <summary>
        /// The category of the loaders this manager finds
        /// </summary>
        private readonly string category;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileLoaderManager" /> class.
        /// </summary>
        /// <param name="category">The category of the loaders</param>
        /// <param name="logger">The logger</param>
        protected FileLoaderManager(string category, ICCWLogger logger)
        {
            this.category = category;
        }

        /// <summary>
        /// Get catalog assembly
        /// </summary>
        /// <returns>catalog assembly</returns>
        protected abstract Assembly GetCatalogAssembly();

        /// <summary>
        /// Get catalog Directory
        /// </summary>
        /// <returns>Catalog Directory</returns>
        protected abstract string GetCatalogDirectory();

        /// <summary>
        /// Gets the first loader of the category that loads the specified file
        /// </summary>
        /// <param name="file">the file</param>
        /// <returns>the loader, or null if no loader loads the file</returns>
        public IFileLoader GetFileLoader(string file)
        {
            foreach (Type type in GetCatalogAssembly().GetTypes())
            {
                FileLoaderExportAttribute export = type.GetCustomAttribute<FileLoaderExportAttribute>();
                if (export == null || export.Category != category)
                {
                    continue;
                }

                IFileLoader loader = Activator.CreateInstance(type) as IFileLoader;
                if (loader != null && loader.Load(file) != null)
                {
                    return loader;
                }
            }

            return null;
        }
    }
}
