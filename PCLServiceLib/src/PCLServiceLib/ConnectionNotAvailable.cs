/*
 * Message-only exception type, distinct from the ConnectivityException that CommunicationEngine
 * throws.
 */
using System;

namespace PCLServiceLib
{
	public class ConnectionNotAvailable : Exception
	{
		public ConnectionNotAvailable (string message) : base(message)
		{
		}
	}
}
