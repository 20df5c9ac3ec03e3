/*
 * Exception offering parameterless, message and message-with-inner constructors; the parameterless
 * form supplies the same fixed message as its sibling exceptions.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class IllegalFileException : Exception
	{
		public IllegalFileException() : base("RSA Encryption Error")
		{

		}

		public IllegalFileException(string message) : base(message)
		{

		}
		public IllegalFileException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
