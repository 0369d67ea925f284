using System;

namespace ObsaDex.CloudServices.Api.Apis.Errors
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message)
            : base(message)
        {
        }

        public UnauthorizedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    public class ForbiddenException : Exception
    {
        public ForbiddenException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    public class IdNotFoundException : Exception
    {
        public IdNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    public class ThumbnailApiException : Exception
    {
        public ThumbnailApiException(string message)
            : base(message)
        {
        }
    }

    public class DeserializationFailureException : Exception
    {
        public DeserializationFailureException(string message)
            : base(message)
        {
        }
    }
}
