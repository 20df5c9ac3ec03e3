/*
 * Provides a lazily created shared instance. Its HandleException walks the exception's stack
 * frames and, when an activity is supplied, shows the message as a long toast. Any error during
 * that handling is logged instead of thrown.
 */
using System;
using Android.OS;
using System.Diagnostics;
using System.Reflection;
using Android.Content;
using Newtonsoft.Json;
using Android.App;
using Activity = Android.App.Activity;
using Android.Util;
using BRATAVEL;
using Android.Widget;

namespace BRATAVEL.Util
{
    public class ExceptionHandler: System.ApplicationException
    {
        #region Singleton Method

        private static ExceptionHandler exceptionInstance = null;
        public ExceptionHandler()
        {
            
        }
        public static ExceptionHandler Instance
        {
            get
            {
                // The first read creates the instance, and later reads return that same one.
                if (exceptionInstance == null)
                    return exceptionInstance = new ExceptionHandler();
                else
                    return exceptionInstance;
            }
        }
        #endregion

        public void HandleException(Exception exception, Activity activity)
        {
            try
            {
                //This is the tracking-point - where and what the exception is!
                StackTrace StackTraceObj = new StackTrace(exception, true);

                if (StackTraceObj.FrameCount > 0)
                {
                    // The class and method names of each frame are read but kept only in locals. A
                    // frame whose method has no reflected type throws here, and the catch logs it,
                    // which skips the toast.
                    foreach (StackFrame Frame in StackTraceObj.GetFrames())
                    {
                        string strClassName = Frame.GetMethod().ReflectedType.Name;
                        string strMethodName = Frame.GetMethod().Name;
                    }
                }
                if(activity != null)
                Toast.MakeText(activity, exception.Message, ToastLength.Long).Show();


            
            }
            catch (Exception ex)
            {
                Log.Error("10th PDC", ex.Message);
            }
        }
    }
}
