/*
 * Exception with three constructors taking nothing, a message, or a message and an inner
 * exception; the first substitutes a fixed default message for the missing text.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class UnAuthorizedRelationException : Exception
	{
		public UnAuthorizedRelationException() : base("RSA Encryption Error")
		{

		}

		public UnAuthorizedRelationException(string message) : base(message)
		{

		}
		public UnAuthorizedRelationException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
