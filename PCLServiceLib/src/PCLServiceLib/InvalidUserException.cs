/*
 * Message-only exception type derived directly from Exception.
 */
using System;

namespace PCLServiceLib
{
	public class InvalidUserException:Exception
	{
		public InvalidUserException(string message):base(message)
		{
		}
	}
}
