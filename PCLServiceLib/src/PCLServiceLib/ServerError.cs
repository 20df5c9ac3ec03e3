/*
 * Message-only exception type; its constructor forwards the text to Exception.
 */
using System;

namespace PCLServiceLib
{
	public class ServerError:Exception
	{
		public ServerError(string message):base(message)
		{
		}
	}
}
