/*
 * Exception that PCLLoggerHelper.Comment and LogError throw when the host has not assigned their
 * logging delegate.
 */
using System;
namespace SyreVik
{
	public class LoggerInstanceNullReferenceException: PCLServiceLib.ApplicationException
	{
		public LoggerInstanceNullReferenceException (string message):base(message)
		{
		}
		public LoggerInstanceNullReferenceException (string message, Exception innerException):base(message, innerException)
		{
		}

	}
}
