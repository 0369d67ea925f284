/*
 * Exception carrying a message, an optional inner exception and a settable HTTP status code. No
 * constructor sets StatusCode, so it stays zero unless assigned.
 */
using System;
using System.Net;

namespace ObsaDex.CloudServices.Api.OAuth {
	public class UnexpectedServerResponseException : Exception
	{
		public UnexpectedServerResponseException()
		{
		}
		public UnexpectedServerResponseException(string message) : base(message)
		{
		}

		public UnexpectedServerResponseException(string message, Exception inner) : base(message, inner)
		{
		}

		public HttpStatusCode StatusCode { get; set; }
	}
}
