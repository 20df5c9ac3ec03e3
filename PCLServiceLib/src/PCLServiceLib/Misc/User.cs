/*
 * User record as returned by the SyncUsers call. RESTEngine deserializes a list of these inside
 * UserSyncHelper with Json.NET, which fills each string property from the JSON field of the same
 * name and leaves it null when that field is absent. Further members come from ASSEBaseModel.
 */
using PCLServiceLib.Misc;
namespace PCLServiceLib.Misc
{
	public class User : ASSEBaseModel
    {


        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string AlternateEmail { get; set; }

        public string MobileNumber { get; set; }

        public string AlternateMobileNumber { get; set; }

        public string ImageUrl { get; set; }

        public string Organisation { get; set; }

        public string Designation { get; set; }

        public string BarCode { get; set; }

        public string Country { get; set; }

        public string ZIP { get; set; }

        public string Role { get; set; }

        public string Description { get; set; }


    }
}
