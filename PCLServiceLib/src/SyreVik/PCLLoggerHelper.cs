/*
 * Static hub through which shared code reaches the logging and HMAC routines that the host
 * supplies. The host assigns the three delegate fields, and Comment, LogError and CreateHMAC
 * forward their arguments to them and return whatever they return. When its delegate is unset,
 * each method throws a specific exception rather than a NullReferenceException, so the host must
 * assign the delegates before the first call.
 */
using System;

namespace SyreVik
{
	public static class PCLLoggerHelper
	{
		public static WriteLogComment writeCommentLogger = null;
		public static GenerateHMAC generateHMAC = null;
		public static WriteLogError writeLogError = null;


		public static bool Comment (string screenName = "", string methodName = "", string message = "")
		{

			if (writeCommentLogger == null) {
				throw new LoggerInstanceNullReferenceException ("PCLLoggerHelper being called without setting the writeCommentLogger delegate value, instance not set yet, Please set the writeCommentLogger instance.");
			} 
			return writeCommentLogger.Invoke (screenName, methodName, message);
		}

		/// <summary>
		/// RESTEngine.GetException calls this for unmapped status codes. A REST failure of that
		/// kind therefore needs writeLogError to be set, or this exception replaces the expected
		/// one.
		/// </summary>
		public static bool LogError (string screenName = "", string methodName = "", Exception ex =null){
			if (writeLogError == null) {
				throw new LoggerInstanceNullReferenceException ("PCLLoggerHelper being called without setting the writeLogError delegate value, instance not set yet, Please set the writeCommentLogger instance.");
			} 
			return writeLogError.Invoke (screenName, methodName, ex);
		}


		public static string CreateHMAC(string password){
			if (generateHMAC == null) {
				throw new HMACInstanceNullReferenceException ("PCLLoggerHelper being called without setting the generateHMAC delegate value, instance not set yet, Please set the generateHMAC instance.");
			} 
			return generateHMAC.Invoke (password);
		}
	}
}
