/*
 * Shape of the SyncUsers response: the list of users plus a LastSyncedDateTime string.
 */
using PCLServiceLib.Misc;
using System.Collections.Generic;
namespace PCLServiceLib.Misc
{
	public class UserSyncHelper
    {


        public List<User> AllUsers { get; set; }

        public string LastSyncedDateTime { get; set; }


    }
}
