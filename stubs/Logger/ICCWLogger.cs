// Stand-in for the host's logger component (TELVEVIO.CCW.Logger): only the member this library calls.
namespace TELVEVIO.CCW.Logger
{
    /// <summary>
    /// The host's logger
    /// </summary>
    public interface ICCWLogger
    {
        /// <summary>
        /// Logs an error
        /// </summary>
        /// <param name="message">the message</param>
        void Error(string message);
    }
}
