using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TELVEVIO.CCW.MSP.ConfigDataDef;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using System.Text;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// Class used to store data for values permitted in enumerations.
    /// </summary>
    public class XamlEnum : IXamlEnum
    {
        private const string Blank = " ";

        /// <summary>
        /// Constructor.
        /// </summary>
        public XamlEnum(IDictionary<int, string> localizedDisplays, Object value)
        {
            LocalizedDisplays = localizedDisplays;
            Value = value;
        }

        #region Public Properties

        /// <summary>
        /// Gets the Localized display values 
        /// </summary>
        private IDictionary<int, string> LocalizedDisplays { get; set; }

        /// <summary>
        /// Gets the String ID.
        /// </summary>
        public String StringID { get; private set; }

        /// <summary>
        /// Gets the value to be displayed.
        /// </summary>
        /// <value>The display.</value>
        public String Display
        {
            get
            {
                // If current UI culture is present in Localized List then return that display string.
                if (LocalizedDisplays.ContainsKey(CultureInfo.CurrentUICulture.LCID))
                {
                    return LocalizedDisplays[CultureInfo.CurrentUICulture.LCID];
                }

                // Falls back to the entry under key -1; if the current UI culture's LCID is absent
                // and no -1 entry exists, this throws KeyNotFoundException.
                return LocalizedDisplays[-1];
            }
        }

        /// <summary>
        /// Gets the actual value of the item.
        /// </summary>
        public Object Value { get; private set; }

        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// To the string operator.
        /// </summary>
        public override string ToString()
        {
            return Display;
        }

        #endregion Public Methods

        #region private static methods

        /// <summary>
        /// Creates the enum item.
        /// </summary>
        internal static XamlEnum CreateEnumItem(ConfigDataDefinitionEnumValue rawEnumValue, ConfigDataDefinition dataSrc,
                                              IPkgResMgr resMgr)
        {
            if (dataSrc == null)
            {
                throw new ArgumentNullException("dataSrc is null!");
            }

            if (resMgr == null)
            {
                throw new ArgumentNullException("resMgr is null!");
            }

            if (rawEnumValue == null)
            {
                throw new ArgumentNullException("enumId  is null!");
            }

            // The string ID is the resource key for every language, so a blank one is rejected
            // before any lookup.
            if (String.IsNullOrWhiteSpace(rawEnumValue.StringID))
            {
                throw new ArgumentException("strId  is null or empty!");
            }

            var localizedDisplays = new Dictionary<int, string>();

            foreach (var lcid in resMgr.SupportedLCIDs)
            {
                // Skips LCIDs that repeat in SupportedLCIDs, since Dictionary.Add would throw on a
                // duplicate key.
                if (!localizedDisplays.Keys.Contains(lcid))
                {
                    // Key -1 stands for the fallback text and is looked up with a null culture
                    // instead of constructing a CultureInfo from -1.
                    var cultureInfo = lcid == -1 ? null : new CultureInfo(lcid);
                    localizedDisplays.Add(lcid,
                                          resMgr.GetString(rawEnumValue.StringID, cultureInfo));
                }
            }

            // StringID is set here because its setter is private and the constructor does not take
            // it.
            return new XamlEnum(localizedDisplays, rawEnumValue.Value) { StringID = rawEnumValue.StringID };
        }

        #endregion private static methods

        #region public static methods
        /// <summary>
        /// Method to get valid display for value from given enum items 
        /// </summary>
        public static string GetValidDisplayValue(IEnumerable<IXamlEnum> enumItems)
        {
            if (null == enumItems)
            {
                throw new ArgumentNullException("enumItems can't be null");
            }
            // An empty sequence is rejected, so the result is never built from zero items; a
            // sequence of only nulls still returns an empty string.
            if (false == enumItems.Any())
            {
                throw new ArgumentException("No items defined in enumItems");
            }
            StringBuilder builder = new StringBuilder();
            foreach (var item in enumItems)
            {
                if (null != item)
                {
                    if (builder.Length > 0)
                    {//use semicolon as item delimiter to support multi-language;use "OR" for last item
                        // The last item is found by comparing to ElementAt(Count() - 1), so each
                        // item re-enumerates the sequence, and a duplicate of the last item
                        // earlier in the list also gets the "or" joiner.
                        builder.Append(item == enumItems.ElementAt(enumItems.Count() - 1) ? " " + ModuleMSPRes.MSPKeyWordOR + " " 
                            : ModuleMSPRes.MSPItemSeparator + Blank);
                    }
                    builder.Append(item.Display);
                }
            }
            return builder.ToString();
        }
        #endregion public static methods
    }
}
