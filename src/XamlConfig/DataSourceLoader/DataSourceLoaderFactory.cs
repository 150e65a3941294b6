using System.Reflection;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.VersionControlFramework;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// Factory class for creating data source. This class extends the class  TELVEVIO.CCW.VersionControlFramework.FileLoaderManager
    /// </summary>
    public class DataSourceLoaderFactory : FileLoaderManager
    {
        /// <summary>
        /// Category name for loading/storing DataSourceLoader assemblies
        /// </summary>
        public const string CategoryName = "DataSourceLoaderFactory";

        /// <summary>
        /// Contructor of DataSourceLoaderFactory class
        /// </summary>
        public DataSourceLoaderFactory() : base(CategoryName, (ICCWLogger)null)
        {
        }

        /// <summary>
        /// Get catalog assembly
        /// </summary>
        /// <returns>catalog assembly</returns>
        protected override Assembly GetCatalogAssembly()
        {
            // Loaders in the same assembly as this factory make up the catalog.
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Get catalog Directory
        /// </summary>
        /// <returns>Catalog Directory</returns>
        protected override string GetCatalogDirectory()
        {
            // An empty directory means no external folder is scanned.
            return string.Empty;
        }
    }
}
