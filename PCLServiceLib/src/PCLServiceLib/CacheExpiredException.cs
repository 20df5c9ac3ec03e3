/*
 * Message-only exception; its single constructor passes the text to Exception.
 */
using System;

namespace PCLServiceLib
{
	public class CacheExpiredException : Exception
	{
		public CacheExpiredException (string message) : base(message)
		{
		}
	}
}
