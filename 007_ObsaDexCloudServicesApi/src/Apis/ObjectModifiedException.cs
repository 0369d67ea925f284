/*
 * Declares an exception type with the three usual constructors and no members beyond what
 * Exception provides.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis
{
	public class ObjectModifiedException : Exception
	{
		public ObjectModifiedException() { }

		public ObjectModifiedException(string message) : base(message) { }

		public ObjectModifiedException(string message, Exception inner) : base(message, inner) { }
	}
}
