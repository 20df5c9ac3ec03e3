/*
 * Container for the enums the library shares. The class holds no state, so its members are reached
 * as CommonEnums.ErrorCodes, CommonEnums.Roles and so on.
 */
using System;

namespace PCLServiceLib
{
	public class CommonEnums
	{
		public CommonEnums ()
		{
		}

		public enum ChatContentType
		{
			NORMAL = 0,
			TEXT = 1, 
			IMAGE = 2,
			VIDEO = 3,
			LOCATION = 4,
			AUDIO = 5
		}

		/// <summary>
		/// No member has the value 0, so default(ChatMessageStatus) is an unnamed value.
		/// </summary>
		public enum ChatMessageStatus
		{
			Sent=1,
			Reached=2,
			Read = 3,
			Pending = 4,
			Pushed = 5,
			Failed = 6,
		}

		public enum ChatMessageFileStatus
		{
			None = 0,
			Uploading = 1,
			Downloading = 2,
			Uploaded = 3,
			Downloaded = 4,
			Pending = 5,
			Failed = 6
		}

		public enum FamilyType
		{
			Immediate = 1,
			Extended = 2,
			Friends = 3


		}

        /// <summary>
        /// RESTEngine casts these values to HttpStatusCode and compares them with the response
        /// status, so renumbering a member changes which exception a server code raises. For
        /// example, 5 raises BlockedException.
        /// </summary>
        public enum ErrorCodes
        {
            Success = 0,
            NoDataFound = 1,
            BadRequest = 2,
            DeviceRegistrationFailed = 3,
            InvalidAnswer = 4,
            UserBlocked = 5,
            InvalidUser = 6,
            InvalidToken = 7,
            Forbidden = 8,
            InvalidOTP = 9,
            UserNotFound = 10,
            UserAlreadyExist = 11,
            IllegalFileException = 12,
            IllegalFileAccessException = 13,
            UserLockedException = 14,
            FIleNotFound = 15,
            ActivityNotFound = 16,
            InvalidOperationException = 17,
            InternalServerError = 18

        }

		public enum DeviceInfo
		{
			IOS = 1,
			WINDOWS = 2,
			ANDROID = 3,
			WINDOWSSTOREAPP = 4
		}

		public enum Gender
		{
			Female = 0,
			Male = 1
		}

		public enum MarritalStatus
		{
			Married = 0,
			UnMarried = 1
		}

        /// <summary>
        /// Only QUALITYHEAD has an explicit number; the rest count on from it, so USER is 2 and
        /// QUALITYMANAGER is 5.
        /// </summary>
        public enum Roles
        {
            QUALITYHEAD=1,
            USER,
            CONTRACTOR,
            EXECUTIVE,
            QUALITYMANAGER


        }
	}
}
