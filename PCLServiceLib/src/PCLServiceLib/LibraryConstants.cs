/*
 * Shared settings and user-facing messages. The constant texts are what RESTEngine.GetException
 * puts into its exceptions, and the static properties and fields are set at runtime, such as the
 * base URL that every REST call is built on.
 */
namespace PCLServiceLib
{
	public class LibraryConstants
	{
		/// <summary>
		/// The SIGNALRON constant is to check whether socket is needed or not.
		/// </summary>
		public const string SIGNALRON = "SIGNALRON";



		public const string PLACESAPIKEY = "YOUR_PLACES_API_KEY";

		public static string SOCKETBASEURL { get; set; }
        /// <summary>
        /// Each REST URL is this value with a relative path appended directly, so it must end with
        /// a slash: a base ending in '/' plus 'api/asseapi/SyncUsers' gives a well-formed address.
        /// </summary>
        public static string PROJECTSHARPBASEURL { get; set; }
        
		public static string SOCKETHUBURL { get; set; }


		public static string IMAGECDNPATH { get; set; }

		/// <summary>
		/// This can/should be used to check interent connectivity.
		/// </summary>
		public static bool ISRESTON = true;

		public const string APPName = "HSSE";


		public static string NEXTPAGETOKEN { get; set; }

		public static string WEBSITEURL { get; set; }

		public const string INTERNELSERVERERRORMESSAGE = "Trouble in connecting to the HSSE API, If problem persists close & restart the application.";
		public const string BADREEQUESTMESSAGE = "Bad/Invalid request to server, Please check all the parameters.";

		public const string AMBIGUOUSMESSAGE = "There is an ambiguity between devices...";

		public const string NODATAERRORMESSAGE = "No Data Found To Fetch";

		public const string BLOCKEDPERSON = "You are blocked by this person.";

		/// <summary>
		/// Connectivitys error message.
		/// </summary>
		public const string CONNECTIVITYERRORMESSAGE = "Check your wifi or cellular data connection and retry ...!";

		public const string NEWTWORKSPEEDSTATUS = "Your Net work is slow it will take time to get responce pleasae wait ...!";


		public const string DEPENDENCYEXCEPTION = "Please Inject NetworkConnectivity of your Platform before going to check network";

		public const string INVALIDANSWER = "Invalid answer.";



		/// <summary>
		/// This is a static field rather than a const, so its text can be changed at runtime.
		/// GetException reads it whenever status 3 arrives.
		/// </summary>
		public static string DeviceRegistrationMsg = "Unable to register the divice.";

		public const string ACCESS_TOKEN = "AccessToken";
		public const string LANRANIX_USERNAME_HEADER_NAME = "UserName";
		public const string LANRANIX_PASSWORD_HEADER_NAME = "Password";
		public const string ClientType = "ClientType";

		public static bool ISUSERONLINE = true;
	}

	
}
