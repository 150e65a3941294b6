// Stand-in for the host's version control framework (TELVEVIO.CCW.VersionControlFramework): only the members this library calls.
using TELVEVIO.CCW.MSP.XamlConfig.Base;

namespace TELVEVIO.CCW.VersionControlFramework
{
    /// <summary>
    /// A loader of files of one kind
    /// </summary>
    public interface IFileLoader
    {
        /// <summary>
        /// Loads the specified file
        /// </summary>
        /// <param name="file">the specified file</param>
        /// <returns>the loaded structure, or null if this loader cannot load the file</returns>
        IConfigDataStrucValidator Load(string file);
    }
}
