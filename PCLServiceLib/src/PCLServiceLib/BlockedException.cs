/*
 * RESTEngine.GetException raises this for status 5, with the BLOCKEDPERSON message.
 */
using System;

namespace PCLServiceLib
{
	public class BlockedException:Exception
	{
		public BlockedException(string message):base(message)
		{
		}
	}
}
