namespace TELVEVIO.CCW.MSP.XamlConfig.Base
{
    /// <summary>
    /// A data source bound to a value of the config data buffer
    /// </summary>
    public interface IXamlDataSource
    {
        /// <summary>
        /// Gets the name of the config data member.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the number of bytes the value takes in the config data buffer.
        /// </summary>
        uint ByteSize { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        object Value { get; set; }
    }
}
