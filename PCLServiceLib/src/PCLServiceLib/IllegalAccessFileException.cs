/*
 * Exception built from a message, from a message plus an inner exception, or from nothing, in
 * which case a fixed default message is used.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class IllegalAccessFileException : Exception
	{
		public IllegalAccessFileException() : base("RSA Encryption Error")
		{

		}

		public IllegalAccessFileException(string message) : base(message)
		{

		}
		public IllegalAccessFileException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
