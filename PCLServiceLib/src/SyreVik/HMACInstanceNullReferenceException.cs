/*
 * Exception that PCLLoggerHelper.CreateHMAC throws when the host has not assigned the generateHMAC
 * delegate.
 */
using System;
namespace SyreVik
{
	public class HMACInstanceNullReferenceException: PCLServiceLib.ApplicationException
	{
		public HMACInstanceNullReferenceException (string message):base(message)
		{
		}
		public HMACInstanceNullReferenceException (string message, Exception innerException):base(message, innerException)
		{
		}

	}
}
