/*
 * RESTEngine.GetException throws this with the INVALIDANSWER text when the server answers with
 * status 4.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class InvalidAnswer : Exception
	{
		public InvalidAnswer() : base("RSA Encryption Error")
		{

		}

		public InvalidAnswer(string message) : base(message)
		{

		}
		public InvalidAnswer(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
