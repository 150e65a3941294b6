using System.Collections.Generic;
using System.Globalization;

namespace TELVEVIO.CCW.MSP.Globalization
{
    /// <summary>
    /// The host's resource manager for the localized texts of a package
    /// </summary>
    public interface IPkgResMgr
    {
        /// <summary>
        /// Gets the LCIDs of the languages the texts are available in; -1 stands for the fallback text.
        /// </summary>
        IEnumerable<int> SupportedLCIDs { get; }

        /// <summary>
        /// Gets the text of a string id
        /// </summary>
        /// <param name="id">the string id</param>
        /// <param name="ci">the culture, or null for the fallback text</param>
        /// <returns>the text</returns>
        string GetString(string id, CultureInfo ci);
    }
}
