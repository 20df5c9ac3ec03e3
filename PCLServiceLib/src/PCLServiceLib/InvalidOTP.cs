/*
 * Exception with parameterless, message and inner-exception constructors; created without
 * arguments, it carries a fixed default message.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class InvalidOTP : Exception
	{
		public InvalidOTP() : base("RSA Encryption Error")
		{

		}

		public InvalidOTP(string message) : base(message)
		{

		}
		public InvalidOTP(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
