/*
 * Defines the error raised when a font install fails; each constructor forwards to Exception with
 * no message, a message, or a message plus its cause.
 */
using System;

namespace Velberel.UI.Fonts
{
    /// <summary>
    /// Exception thrown when font installation fails
    /// </summary>
    public class FontInstallException : Exception
    {
        public FontInstallException()
            : base()
        {
        }

        public FontInstallException(string message) 
            : base(message)
        {
        }

        public FontInstallException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
