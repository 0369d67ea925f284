/*
 * Exceptions for failed access token requests, with a subtype for failed authentication. Both
 * offer the three standard constructors.
 */
using System;
#pragma warning disable CA1032 // Implement standard exception constructors

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class AccessTokenRequestFailedException : Exception
    {
        public AccessTokenRequestFailedException()
            : base()
        {
        }

        public AccessTokenRequestFailedException(string message)
            : base(message)
        {
        }

        public AccessTokenRequestFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Thrown by the token provider when the server rejects user credentials; catching the base
    /// type also catches it.
    /// </summary>
    public class AuthenticationFailedException : AccessTokenRequestFailedException
    {
        public AuthenticationFailedException()
            : base()
        {
        }

        public AuthenticationFailedException(string message)
            : base(message)
        {
        }

        public AuthenticationFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
#pragma warning restore CA1032 // Implement standard exception constructors
