/*
 * Exception type derived from AccessTokenRequestFailedException with the three usual constructors;
 * it adds no members, so only its type distinguishes it.
 */
using System;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class InvalidScopeException : AccessTokenRequestFailedException
    {
        public InvalidScopeException()
        {
        }

        public InvalidScopeException(string message) : base(message)
        {
        }

        public InvalidScopeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
