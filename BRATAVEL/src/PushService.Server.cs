using PCLServiceLib.Engines;
using System;
using Android.App;
using Android.Util;
using System.Threading;
using Android.Content;
using BRATAVEL.Util;
using Android.Support.V4.App;

namespace BRATAVEL
{
    public partial class PushService
    {
        /// <summary>
        /// Rest service call to subscribe the Device for the Push Notification
        /// </summary>
        /// <param name="registrationId"></param>
        private void Subscribe(Activity activity, string registrationId)
        {
            try
            {
                if (Utility.ISNETWORKAVAILABLE)//Check network connectivity
                {
                    if (string.IsNullOrEmpty(registrationId))
                    {
                        Log.Error("10th PDC", "Your device is not properly registred in projrct. Please restart, and try again.");
                        return;
                    }
                    // non-UI thread is used to invoke the service to subscribe the Device for the Push Notification
                    System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                    {
                        try
                        {
                            CommunicationEngine.RegisterOrUpdateDeviceToken(Utility.GetDeviceUniqueId(this), registrationId, Util.DeviceInfo.ANDROID.ToString(), Utility.GetUserPreference("UserUniqueId"));
                        }
                        catch (Exception ex)
                        {
                            Log.Error("10th PDC", ex.Message);
                        }
                    });

                }
            }
            catch (Exception ex)
            {
                Log.Error("10th PDC", ex.Message);
            }

        }
    }
}
