// Stand-in for the host's data accessor component (TELVEVIO.CCW.DataAccessor): only the member this library calls.
namespace TELVEVIO.CCW.DataAccessor
{
    /// <summary>
    /// Gives access to the config items of the device profile
    /// </summary>
    public interface IConfigDataAccessor
    {
        /// <summary>
        /// Gets the value of a config item
        /// </summary>
        /// <param name="id">the id of the config item</param>
        /// <returns>the value</returns>
        object GetConfigItemValue(string id);
    }
}
