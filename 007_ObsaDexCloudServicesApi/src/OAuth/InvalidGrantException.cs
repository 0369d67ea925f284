/*
 * Exception type derived from AccessTokenRequestFailedException with the three usual constructors;
 * it adds no members, so only its type distinguishes it.
 */
using System;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class InvalidGrantException : AccessTokenRequestFailedException
    {
        public InvalidGrantException()
        {
        }

        public InvalidGrantException(string message) : base(message)
        {
        }

        public InvalidGrantException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
