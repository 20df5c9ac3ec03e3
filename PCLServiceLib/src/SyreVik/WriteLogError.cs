/*
 * Signature of the host routine that PCLLoggerHelper.LogError forwards exceptions to.
 */
using System;
namespace SyreVik
{
	public delegate bool WriteLogError (string screenName, string methodName, Exception ex);
}
