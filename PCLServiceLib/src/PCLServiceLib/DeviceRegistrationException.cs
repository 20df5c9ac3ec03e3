/*
 * RESTEngine.GetException raises this for status 3, using the DeviceRegistrationMsg text.
 */
using System;

namespace PCLServiceLib
{
	public class DeviceRegistrationException:Exception
	{
		public DeviceRegistrationException(string message):base(message)
		{
		}
	}
}
