/*
 * Exception with parameterless, message and message-plus-inner constructors; the parameterless one
 * supplies a fixed default message.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCLServiceLib
{
	public class UserLockedException : Exception
	{
		public UserLockedException() : base("RSA Encryption Error")
		{

		}

		public UserLockedException(string message) : base(message)
		{

		}
		public UserLockedException(string message, Exception innerException) : base(message, innerException)
		{

		}


	}
}
