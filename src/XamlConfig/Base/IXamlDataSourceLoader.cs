using System;
using System.Collections.Generic;
using System.Globalization;
using TELVEVIO.CCW.DataAccessor;
using TELVEVIO.CCW.MSP.Globalization;

namespace TELVEVIO.CCW.MSP.XamlConfig.Base
{
    /// <summary>
    /// Loads a config data definition file and binds its members to the config data
    /// </summary>
    public interface IXamlDataSourceLoader
    {
        /// <summary>
        /// Loads a config data definition file and converts it to a list of data sources
        /// </summary>
        /// <param name="file">the file to be loaded</param>
        /// <param name="resMgr">resource manager</param>
        /// <param name="dataAccessor">dataAccessor for accessing config data</param>
        /// <param name="dirtyAction">Dirty Action to mark flag which indicates the profile has been modified</param>
        /// <param name="ci">file culture information. set it null for using current culture infomation</param>
        /// <returns>A list of IXamlDataSource or null if no config data is available</returns>
        IEnumerable<IXamlDataSource> LoadXamlDataSource(string file, IPkgResMgr resMgr, IConfigDataAccessor dataAccessor, Action dirtyAction, CultureInfo ci = null);

        /// <summary>
        /// Load the names of the members defined in a config data definition file
        /// </summary>
        /// <param name="file">the config file</param>
        /// <returns>a list of member names</returns>
        IEnumerable<string> LoadXamlDataSourceName(string file);

        /// <summary>
        /// Load the string ids of the enum values defined in a config data definition file
        /// </summary>
        /// <param name="file">the config file</param>
        /// <returns>a list of string id</returns>
        IEnumerable<string> LoadXamlDataSourceStringID(string file);
    }
}
