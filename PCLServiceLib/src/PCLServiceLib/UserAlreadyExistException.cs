/*
 * RESTEngine.GetException throws this for status 11, with NODATAERRORMESSAGE as its text; the
 * parameterless constructor uses a fixed default message.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class UserAlreadyExistException : Exception
	{
		public UserAlreadyExistException() : base("RSA Encryption Error")
		{

		}

		public UserAlreadyExistException(string message) : base(message)
		{

		}
		public UserAlreadyExistException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
