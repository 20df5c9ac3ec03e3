/*
 * RESTEngine.GetException raises this for status 1 and for status 10 alike.
 */
using System;

namespace PCLServiceLib
{
	public class NoDataFoundException:Exception
	{
		public NoDataFoundException(string message):base(message)
		{
		}
	}
}
