/*
 * Makes the library's blocking HTTP GET calls against PROJECTSHARPBASEURL and turns failures into
 * typed exceptions. GetUsersData and RegisterOrUpdateDeviceToken each build a URL, wait
 * synchronously for the response and deserialize the body with Json.NET on success. Otherwise they
 * hand the status code to GetException, which always throws. A success response whose body is
 * empty or '[]' also goes through GetException.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using PCLServiceLib.Misc;

namespace PCLServiceLib.Engines
{
	public class RESTEngine
	{
		/// <summary>
		/// This method never returns normally, because every branch throws, so a call to it ends
		/// the caller's path. The server sends small custom codes that match
		/// CommonEnums.ErrorCodes; for example, status 10 yields NoDataFoundException. Any
		/// unmatched status, including the 404 the sync methods pass, is first logged through
		/// PCLLoggerHelper.LogError and then becomes InternalCommunicationException. LogError
		/// itself throws if writeLogError is unset.
		/// </summary>
		public static void GetException(HttpStatusCode statusCode)
		{
			try
			{
				//Hard coding the error codes since, server is written in .net c#
				//Other platfors like IOS, Android ... httpStatusCode is not defined
				//In this cases if new statusCodes are added, in those platforms also 
				//exception handling statements must be added.
				//That is the reason for hradcoding the status.
				if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.UserBlocked)
				{
					throw new BlockedException(LibraryConstants.BLOCKEDPERSON);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.BadRequest)
				{
					throw new BadRequestException(LibraryConstants.BADREEQUESTMESSAGE);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.InvalidAnswer)
				{
					throw new InvalidAnswer(LibraryConstants.INVALIDANSWER);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.DeviceRegistrationFailed)
				{
					throw new DeviceRegistrationException(LibraryConstants.DeviceRegistrationMsg);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.NoDataFound)
				{
					throw new NoDataFoundException(LibraryConstants.NODATAERRORMESSAGE);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.UserNotFound)
				{
					throw new NoDataFoundException(LibraryConstants.NODATAERRORMESSAGE);
				}

				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.UserAlreadyExist)
				{
					throw new UserAlreadyExistException(LibraryConstants.NODATAERRORMESSAGE);
				}
				else if (statusCode == (HttpStatusCode)CommonEnums.ErrorCodes.InternalServerError)
				{
					throw new InternalCommunicationException(LibraryConstants.INTERNELSERVERERRORMESSAGE);
				}
				else
				{
					SyreVik.PCLLoggerHelper.LogError ("RestEngine", "GetSignalRException", new Exception (statusCode.ToString() + " \n "));
					throw new InternalCommunicationException(LibraryConstants.INTERNELSERVERERRORMESSAGE);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static UserSyncHelper GetUsersData(string lastSyncedDateTime)
		{
            string apiUrl = LibraryConstants.PROJECTSHARPBASEURL + "api/asseapi/SyncUsers?lastSyncedDateTime=" + lastSyncedDateTime;
			UserSyncHelper usersData = null;

			try
			{
				using (var client = new HttpClient())
				{
					// .Result blocks the calling thread until the response arrives, and the same
					// happens when the body is read.
					HttpResponseMessage response = client.GetAsync(apiUrl).Result;
					if (response.IsSuccessStatusCode)
					{
						string res = response.Content.ReadAsStringAsync().Result;
						// An empty body or '[]' calls GetException(NotFound). Because 404 matches
						// no mapped code, this ends in a logged InternalCommunicationException,
						// and the method throws before it deserializes anything.
						if (string.IsNullOrEmpty(res) || res.Equals("[]"))
						{
							GetException(HttpStatusCode.NotFound);
						}

						usersData = JsonConvert.DeserializeObject<UserSyncHelper>(res);
                    }
                    else
                    {
                        GetException(response.StatusCode);
                    }
				}
            }
			catch (Exception ex)
            {
                throw ex;
            }
			return usersData;
        }


        public static bool RegisterOrUpdateDeviceToken(string deviceId, string deviceToken, string deviceType, string personId = "")
        {
			// personId defaults to an empty string, so the query always carries a personId
			// parameter, which may be empty.
			string apiUrl = LibraryConstants.PROJECTSHARPBASEURL 
					+ "api/asseapi/RegisterOrUpdateDeviceToken?deviceId=" + deviceId 
                    + "&deviceToken=" + deviceToken 
                    + "&deviceType=" + deviceType
                    + "&personId=" + personId;
            bool Result = false;

            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = client.GetAsync(apiUrl).Result;
					if (response.IsSuccessStatusCode)
                    {
                        string res = response.Content.ReadAsStringAsync().Result;
						if (string.IsNullOrEmpty(res) || res.Equals("[]"))
                        {
                            GetException(HttpStatusCode.NotFound);
                        }

                        // The body is read as a JSON boolean; for example, a body of true gives
                        // Result true.
                        Result = JsonConvert.DeserializeObject<bool>(res);
					}
                    else
                    {
                        GetException(response.StatusCode);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }


    }
}
