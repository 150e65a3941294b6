using System.Collections.Generic;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.Validation.Base;

namespace TELVEVIO.CCW.MSP.XamlConfig.Base
{
    /// <summary>
    /// A loaded config data structure that validates itself
    /// </summary>
    public interface IConfigDataStrucValidator
    {
        /// <summary>
        /// Validates the structure
        /// </summary>
        /// <param name="logger">logger for the issues found, may be null</param>
        /// <param name="file">the file the structure was loaded from</param>
        /// <returns>the issues found; empty when the structure is sound</returns>
        IEnumerable<ValidationIssue> Validate(ICCWLogger logger, string file);
    }
}
