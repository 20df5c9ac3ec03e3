/*
 * Entry point the app calls for REST work. Each method first asks the host-supplied
 * ISNETWORKAVAILABLE check, throws ConnectivityException when it returns false, and otherwise
 * delegates to the matching RESTEngine method. ISNETWORKAVAILABLE must be assigned before any
 * call, because invoking an unset Func throws NullReferenceException.
 */
using System;
using PCLServiceLib.Engines;
using PCLServiceLib.Misc;
namespace PCLServiceLib.Engines
{
	public static class CommunicationEngine
	{
		
		public static Func<bool> ISNETWORKAVAILABLE { get; set; }

		public static Func<string, String> GetToken { get; set; }
		public static Func<string, string, bool> SetToken { get; set; }




		/// <summary>
		/// Gets the users data via Rest server call, this method will make a call to restengine.
		/// if network is not available then throwing connectivity exception from here
		/// </summary>
		/// <returns>The users data.</returns>
		public static UserSyncHelper GetUsersData(string lastSyncedDateTime)
		{
			try
			{
				if (!ISNETWORKAVAILABLE())
				{
					throw new ConnectivityException(LibraryConstants.CONNECTIVITYERRORMESSAGE);
				}
				return RESTEngine.GetUsersData(lastSyncedDateTime);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}



		/// <summary>
		/// Uses the same network guard as GetUsersData; personId is passed straight through and is
		/// empty by default.
		/// </summary>
		public static bool RegisterOrUpdateDeviceToken(string deviceId, string deviceToken, string deviceType, string personId = "")
		{
			try
			{
				if (!ISNETWORKAVAILABLE())
				{
					throw new ConnectivityException(LibraryConstants.CONNECTIVITYERRORMESSAGE);
				}
				return RESTEngine.RegisterOrUpdateDeviceToken(deviceId, deviceToken, deviceType,personId);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


	}
}
