using System;
using System.Collections.Generic;
using System.Linq;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using TELVEVIO.CCW.MSP.ConfigDataDef;
using TELVEVIO.CCW.MSP.Exception;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.DataAccessor;
using TELVEVIO.CCW.VersionControlFramework;
using TELVEVIO.CCW.Logger;
using System.Globalization;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// This class loads a XAMl config file and convert it to a list of objects which implement IXamlDataSource interface
    /// </summary>
    [FileLoaderExport(Category = DataSourceLoaderFactory.CategoryName, Name = "XamlDataSourceLoader v1.0", Version = "1.0")]
    public class XamlDataSourceLoader : IXamlDataSourceLoader, IFileLoader
    {
        /// <summary>
        /// The offset position for reading data in byte array
        /// </summary>
        private static uint offset;

        /// <summary>
        /// This method loads a XAML config file and convert it to a list of objects which implement IXamlDataSource interface
        /// </summary>
        /// <param name="file">the file to be loaded</param>
        /// <param name="resMgr">resource manager</param>
        /// <param name="dataAccessor">dataAccessor for accessing XAML config data</param>
        /// <param name="dirtyAction">Dirty Action to mark flag which indicates the profile has been modified</param>
        /// <param name="ci">file culture information. set it null for using current culture infomation</param>
        /// <returns>A list of IXamlDataSource or null if no config data is available</returns>
        public IEnumerable<IXamlDataSource> LoadXamlDataSource(string file, IPkgResMgr resMgr, IConfigDataAccessor dataAccessor, Action dirtyAction, CultureInfo ci = null)
        {
            // reset offset of byte array 
            offset = 0;

            // preconditions checking
            if (string.IsNullOrWhiteSpace(file))
            {
                throw new ArgumentException("file is null or empty");
            }

            if (resMgr == null)
            {
                throw new ArgumentNullException("resMgr is null");
            }

            if (dataAccessor == null)
            {
                throw new ArgumentNullException("dataAccessor is null");
            }

            if (ci == null)
            {
                ci = CultureInfo.CurrentUICulture;// default culture is current culture in UI thread
            }

            // Validation happens before CreateDataSourceList, so an invalid argument throws before
            // the config buffer is read.
            return CreateDataSourceList(file, dataAccessor, resMgr, dirtyAction, ci);
        }

        /// <summary>
        /// Load Config data definition from XAML file
        /// </summary>
        /// <param name="file">The file to be loaded and translated</param>
        /// <returns>config data definition</returns>
        protected virtual ConfigDataDefinition LoadConfigDataFromFile(string file)
        {
            return (new ConfigDataLoader()).LoadXmlObject(file);
        }

        #region Creation of DataSourceList

        /// <summary>
        /// Create data source list
        /// </summary>
        /// <param name="file">The file to be loaded and translated</param>
        /// <param name="dataAccessor">Configuration data accessor</param>
        /// <param name="resMgr">Resource Manager</param>
        /// <param name="dirtyAction">Dirty action to mark profile dirty</param>
        /// <param name="ci">file culture information</param>
        /// <returns>a list of IXamlDataSource</returns>
        private IEnumerable<IXamlDataSource> CreateDataSourceList(string file, IConfigDataAccessor dataAccessor, IPkgResMgr resMgr, Action dirtyAction, CultureInfo ci)
        {
            // This fixed GUID key selects the config item that holds the raw device bytes.
            byte[] configBuff = (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");

            ConfigDataDefinition xamlConfig = LoadConfigDataFromFile(file);
            // An empty buffer is acceptable only if the XAML defines no members. Otherwise the
            // definition and the data disagree, and a mismatch exception is thrown.
            if (configBuff == null || configBuff.Count() <= 0)
            {
                if (xamlConfig != null && xamlConfig.Members.Length != 0)
                {
                    throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataSourceNotMatchWithConfigDataMessage, file));
                }

                return null;
            }

            List<IXamlDataSource> dataSourceList = new List<IXamlDataSource>();

            // Create datasource for top level members of the XAML config
            foreach (Member member in xamlConfig.Members.Where(delegate(Member member) { return string.IsNullOrWhiteSpace(member.Target); }))
            {
                // create a data source (including child datasources) from the specified member
                IEnumerable<IXamlDataSource> dataSources = CreateDataSource(configBuff, member, xamlConfig, resMgr, ci, dirtyAction);
                if (dataSources != null && dataSources.Any())
                {
                    // merge the datasource list into the top level list and move offset pointer to next datasource
                    dataSourceList.AddRange(dataSources);
                    // Only the parent's ByteSize advances the offset. Children are placed inside
                    // the parent's bytes, so they do not move the offset.
                    offset += dataSources.First().ByteSize;
                }
            }

            return dataSourceList;
        }

        /// <summary>
        /// Get enum string id from member definition
        /// </summary>
        /// <param name="member">member defintion</param>
        /// <returns>enum id</returns>
        private static string GetEnumID(Member member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member is null");
            }

            if (!string.IsNullOrWhiteSpace(member.Enum))
            {
                return member.Enum.Trim();
            }

            return string.Empty;
        }

        /// <summary>
        /// Create data source (including child data source which depends on on complex types)
        /// </summary>
        /// <param name="configBuff">The specified config buffer</param>
        /// <param name="cfgMemb">config member </param>
        /// <param name="cfgDataDef">config data definition</param>
        /// <param name="resMgr">Resource manager</param>
        /// <param name="dirtyAction">Dirty Action to mark profile being dirty</param>
        /// <param name="ci">culture info</param>
        /// <returns>a list of datasource</returns>
        private static IEnumerable<IXamlDataSource> CreateDataSource(byte[] configBuff, Member cfgMemb, ConfigDataDefinition cfgDataDef, IPkgResMgr resMgr, CultureInfo ci, Action dirtyAction)
        {

            List<IXamlDataSource> dataSourceList = new List<IXamlDataSource>();

            // create data source for the specified config data member
            IXamlDataSource dataSource = null;
            // Enums are looked up for every member, and a null result means the member has no
            // named choices.
            IEnumerable<IXamlEnum> enumItems = LoadEnumItems(GetEnumID(cfgMemb), cfgDataDef, resMgr, ci);

            // A DataType outside these cases leaves dataSource null. A null entry is then added,
            // and no children are created for it.
            switch (cfgMemb.DataType)
            {
                case MemberDataType.SINT:
                    dataSource = new NumberConfigData<sbyte>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.BYTE:
                case MemberDataType.USINT:
                    dataSource = new NumberConfigData<byte>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.INT:
                    dataSource = new NumberConfigData<short>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.UINT:
                case MemberDataType.WORD:
                    dataSource = new NumberConfigData<ushort>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.DINT:
                    dataSource = new NumberConfigData<int>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.UDINT:
                case MemberDataType.DWORD:
                    dataSource = new NumberConfigData<uint>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.LINT:
                    dataSource = new NumberConfigData<long>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.ULINT:
                case MemberDataType.LWORD:
                    dataSource = new NumberConfigData<ulong>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.REAL:
                    dataSource = new NumberConfigData<float>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
                case MemberDataType.LREAL:
                    dataSource = new NumberConfigData<double>(configBuff, cfgMemb, offset, enumItems, dirtyAction);
                    break;
            }
            dataSourceList.Add(dataSource);

            // create data source from children's config data
            IEnumerable<IXamlDataSource> childDataSources = CreateChildDataSource(dataSource, cfgDataDef, resMgr, ci, dirtyAction);
            dataSourceList.AddRange(childDataSources);

            return dataSourceList;
        }

        /// <summary>
        /// Create child data source for a specified data source
        /// </summary>
        /// <remarks>This method only works for complext type (composite type), primitive type need to ensure "IsComplexType" to be false</remarks>
        /// <param name="curDataSrc">the current (parent) data source</param>
        /// <param name="cfgDataDef">config data definition</param>
        /// <param name="resMgr">resource manager</param>
        /// <param name="ci">culture info</param>
        /// <param name="dirtyAction">Dirty Action to mark profile being dirty</param>
        /// <returns>a list of child data source</returns>
        private static IEnumerable<IXamlDataSource> CreateChildDataSource(IXamlDataSource curDataSrc, ConfigDataDefinition cfgDataDef, IPkgResMgr resMgr, CultureInfo ci, Action dirtyAction)
        {
            List<IXamlDataSource> dataSrcChildList = new List<IXamlDataSource>();

            if (curDataSrc != null)
            {
                ConfigData configData = curDataSrc as ConfigData;
                // Children are matched to their parent by an exact, case-sensitive name
                // comparison. Children of children are not searched here.
                foreach (Member member in cfgDataDef.Members.Where(member => (!string.IsNullOrWhiteSpace(member.Target)) && curDataSrc.Name.Equals(member.Target, StringComparison.Ordinal)))
                {
                    // get enum for child data source if any
                    IEnumerable<IXamlEnum> enumItems = LoadEnumItems(GetEnumID(member), cfgDataDef, resMgr, ci);

                    // create child data sources
                    IXamlDataSource childDataSrc = configData.CreateChildDataSource(member, configData.ByteOffset, enumItems, dirtyAction);
                    dataSrcChildList.Add(childDataSrc);
                }
            }

            return dataSrcChildList;
        }

        #endregion

        #region Utility

        /// <summary>
        /// Load enum items
        /// </summary>
        /// <param name="enumId">enumID for the enum items</param>
        /// <param name="cfgDataDef">configuration data definition</param>
        /// <param name="resMgr">resource manager</param>
        /// <param name="ci">culture info</param>
        /// <returns>a list of IXamlEnum</returns>
        private static IEnumerable<IXamlEnum> LoadEnumItems(string enumId, ConfigDataDefinition cfgDataDef, IPkgResMgr resMgr, CultureInfo ci)
        {
            // find match defined enum with specified enum ID. Note: we don't check the result is null because directly enumeration doesn't have enum collection
            if (string.IsNullOrWhiteSpace(enumId))
            {
                return null;
            }

            // Enum IDs are matched ignoring case, unlike the Target matching, and the first match
            // wins if IDs are duplicated.
            var enumDef = Array.Find(cfgDataDef.Enums, x => string.Equals(x.ID, enumId, StringComparison.OrdinalIgnoreCase));
            if (enumDef == null)
            {
                // no need to throw exception here because we could create an empty enum if user doesn't defined (e.g special case for NE12X Slot IDTag)
                return null; // no enum item
            }

            // translate the found enum item into collection of XAMLEnum
            var enumItems = new List<IXamlEnum>();// translated enum collection
            foreach (ConfigDataDefinitionEnumValue enumItem in enumDef.Value)
            {
                enumItems.Add(XamlEnum.CreateEnumItem(enumItem, cfgDataDef, resMgr));
            }

            return enumItems;
        }

        #endregion


        /// <summary>
        /// Load the specified file to a IConfigDataStruc data type
        /// </summary>
        /// <param name="file">the specified file</param>
        /// <returns>ConfigDataStruc if it can load the specified file correctly otherwise return null</returns>
        public IConfigDataStrucValidator Load(string file)
        {
            ConfigDataDefinition configFromFile = null;
            try
            {
                configFromFile = LoadConfigDataFromFile(file);
            }
            catch
            {
                // Any load failure, including a missing or malformed file, results in null instead
                // of an exception.
                return null;
            }

            return configFromFile;
        }

        /// <summary>
        /// Load the names of the members defined in a XAML config file
        /// </summary>
        /// <param name="file">the config file</param>
        /// <returns>a list of member names</returns>
        public IEnumerable<string> LoadXamlDataSourceName(string file)
        {
            List<string> nameList = new List<string>();
            try
            {
                ConfigDataDefinition xamlConfig = LoadConfigDataFromFile(file);
                // If the definition itself is null, this throws inside the try block and the
                // method returns an empty list.
                if (xamlConfig.Members == null)
                {
                    return nameList;
                }
                foreach (var mem in xamlConfig.Members)
                {
                    nameList.Add(mem.Name);
                }
            }
            catch
            {
            }
            return nameList;
        }

        /// <summary>
        /// Load Xaml data source string id
        /// </summary>
        /// <param name="file">the config file</param>
        /// <returns>a list of string id</returns>
        public IEnumerable<string> LoadXamlDataSourceStringID(string file)
        {
            List<string> stringIDList = new List<string>();
            try
            {
                ConfigDataDefinition xamlConfig = LoadConfigDataFromFile(file);
                if (xamlConfig.Enums == null)
                {
                    return stringIDList;
                }
                foreach (var enumItem in xamlConfig.Enums)
                {
                    if (enumItem.Value != null)
                    {
                        foreach (var enumVal in enumItem.Value)
                        {
                            // Null StringIDs are added to the list as they are.
                            stringIDList.Add(enumVal.StringID);
                        }
                    }
                }
            }
            catch
            {
            }
            return stringIDList;
        }

        /// <summary>
        /// Loader which creates a config data definition from a XAML config file
        /// </summary>
        private class ConfigDataLoader : IXmlObjectLoader<ConfigDataDefinition>
        {
            /// <summary>
            /// Load the config data definition from the specified file
            /// </summary>
            /// <param name="file">the file to be loaded</param>
            /// <returns>config data definition</returns>
            public ConfigDataDefinition LoadXmlObject(string file)
            {
                if (string.IsNullOrWhiteSpace(file))
                {
                    throw new ArgumentException("file is null or empty");
                }

                // The file was already checked for null or whitespace here, so this throws
                // ArgumentException before any file access.
                return XmlObjectLoaderExtension.CreateInstance<ConfigDataDefinition>(this, file);
            }
        }
    }
}
