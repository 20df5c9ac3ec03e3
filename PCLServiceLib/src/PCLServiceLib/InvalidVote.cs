/*
 * Exception whose parameterless constructor supplies a fixed message; the other constructors
 * forward their arguments to Exception unchanged.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class InvalidVote : Exception
	{
		public InvalidVote() : base("RSA Encryption Error")
		{

		}

		public InvalidVote(string message) : base(message)
		{

		}
		public InvalidVote(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
