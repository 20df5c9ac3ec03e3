/*
 * Exception type with a single constructor that takes just a message.
 */
using System;

namespace PCLServiceLib
{
	public class DBOperationFailedException:Exception
	{
		public DBOperationFailedException(string message):base(message)
		{
		}
	}
}
