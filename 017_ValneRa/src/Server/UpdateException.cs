/*
 * Exception that carries only a message, passed unchanged to Exception.
 */
using System;

namespace ValneRa.Server
{
    class UpdateException : Exception
    {
        public UpdateException(string message)
            : base(message)
        { }
    }
}
