/*
 * Provides static logging hooks that always return true. LogError joins the message, inner
 * exception and stack trace into a local string. If building that string fails, for example
 * because the exception is null, the failure is written to the console. Comment ignores all its
 * arguments.
 */
using System;
using PCLServiceLib.Engines;
using BRATAVEL;
using Android.Util;

namespace BRATAVEL.Util
{
    public class BlackBox
    {
        public BlackBox()
        {

        }

        /// <summary>
        /// Error Logger inside the client app
        /// </summary>
        /// <param name="screenName"></param>
        /// <param name="methodName"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static Boolean LogError(string screenName, string methodName, Exception e)
        {
            try
            {
                string exceptionMessage = "" + e.Message + " \n " + e.InnerException?.ToString() + " \n " + e.StackTrace;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occured in  Errorlogger() " + ex.ToString());
            }
            return true;
        }

        public static Boolean Comment(string screenName, string methodName, string message)
        {
            return true;
        }
    }
}
