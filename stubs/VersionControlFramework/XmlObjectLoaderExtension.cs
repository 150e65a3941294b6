// Stand-in for the host's version control framework (TELVEVIO.CCW.VersionControlFramework): only the members this library calls.
using System.IO;
using System.Xml.Serialization;

namespace TELVEVIO.CCW.VersionControlFramework
{
    /// <summary>
    /// Creates objects from XML files for an IXmlObjectLoader
    /// </summary>
    public static class XmlObjectLoaderExtension
    {
        /// <summary>
        /// Reads the specified file into a T with the XmlSerializer
        /// </summary>
        /// <typeparam name="T">the type of the object</typeparam>
        /// <param name="loader">the loader</param>
        /// <param name="file">the XML file</param>
        /// <returns>the object read from the file</returns>
        public static T CreateInstance<T>(this IXmlObjectLoader<T> loader, string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
