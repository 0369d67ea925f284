using System;
#pragma warning disable CA1032 // Implement standard exception constructors

namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// Represents an error that occured in relation to calling the API
    /// </summary>
    public class MediaApiException : Exception
    {
        public MediaApiException()
            : base()
        {
        }

        public MediaApiException(string message)
            : base(message)
        {
        }

        public MediaApiException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Represents a not found error with a collection or asset
    /// </summary>
    public class MediaNotFoundException : Exception
    {
        public MediaNotFoundException()
            : base()
        {
        }

        public MediaNotFoundException(string message)
            : base(message)
        {
        }

        public MediaNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
#pragma warning restore CA1032 // Implement standard exception constructors
