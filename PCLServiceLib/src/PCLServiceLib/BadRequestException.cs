/*
 * RESTEngine.GetException raises this when the server returns status 2.
 */
using System;

namespace PCLServiceLib
{
	public class BadRequestException:Exception
	{
		public BadRequestException(string message):base(message)
		{
		}
	}
}
