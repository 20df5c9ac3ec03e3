/*
 * Exception type that carries only the message string it is given.
 */
using System;

namespace PCLServiceLib
{
	public class ActivityNotFoundexception:Exception
	{
		public ActivityNotFoundexception(string message):base(message)
		{
		}
	}
}
