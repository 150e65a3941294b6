// Stand-in for the host's version control framework (TELVEVIO.CCW.VersionControlFramework): only the members this library calls.
namespace TELVEVIO.CCW.VersionControlFramework
{
    /// <summary>
    /// A loader of an object from an XML file
    /// </summary>
    /// <typeparam name="T">the type of the object</typeparam>
    public interface IXmlObjectLoader<T>
    {
        /// <summary>
        /// Loads the object from the specified file
        /// </summary>
        /// <param name="file">the file</param>
        /// <returns>the object</returns>
        T LoadXmlObject(string file);
    }
}
