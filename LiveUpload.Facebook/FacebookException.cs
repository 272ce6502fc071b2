/*
 * The error type the dialog catches around its service calls and shows as a message box; it keeps
 * the standard serializable constructor set.
 */
namespace LiveUpload.Facebook
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class FacebookException : Exception
    {
        public FacebookException() : base() { }
        public FacebookException(string message) : base(message) { }
        public FacebookException(string message, Exception inner) : base(message, inner) { }
        public FacebookException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
