/*
 * Defines a PresentApiException subtype with the standard constructors. A handler for
 * PresentApiException therefore also catches it.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using System;

    public class InvalidCredentialsException : PresentApiException
    {
        public InvalidCredentialsException()
        {
        }

        public InvalidCredentialsException(string message)
            : base(message)
        {
        }

        public InvalidCredentialsException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
