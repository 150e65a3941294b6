namespace TELVEVIO.CCW.MSP.XamlConfig.Base
{
    /// <summary>
    /// A value permitted in an enumeration, with its localized display
    /// </summary>
    public interface IXamlEnum
    {
        /// <summary>
        /// Gets the value to be displayed.
        /// </summary>
        string Display { get; }

        /// <summary>
        /// Gets the actual value of the item.
        /// </summary>
        object Value { get; }
    }
}
