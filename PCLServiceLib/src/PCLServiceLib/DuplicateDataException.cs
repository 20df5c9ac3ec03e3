/*
 * Exception with the three usual constructors. The parameterless one fills in a fixed default
 * message rather than leaving it empty.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class DuplicateDataException : Exception
	{
		public DuplicateDataException() : base("RSA Encryption Error")
		{

		}

		public DuplicateDataException(string message) : base(message)
		{

		}
		public DuplicateDataException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
