namespace TELVEVIO.CCW.MSP.Exception
{
    /// <summary>
    /// Thrown when the config data definition and the config data do not fit together
    /// </summary>
    public class XamlConfigDataStructException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamlConfigDataStructException" /> class.
        /// </summary>
        /// <param name="message">The message</param>
        public XamlConfigDataStructException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XamlConfigDataStructException" /> class.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="innerException">The exception that caused this one</param>
        public XamlConfigDataStructException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
