/*
 * Base of the library's own exceptions (ConnectivityException, InternalCommunicationException and
 * SyreVik's logger and HMAC exceptions), built with a message, or a message and an inner exception.
 */
using System;

namespace PCLServiceLib
{
	public class ApplicationException:Exception
	{
		public ApplicationException(string message):base(message)
		{
		}

		public ApplicationException(string message, Exception innerException):base(message, innerException)
		{
		}
	}
}
