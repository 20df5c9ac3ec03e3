/*
 * Base of the models the API sends; the app matches synced users by their Id.
 */
namespace PCLServiceLib.Misc
{
	public class ASSEBaseModel
	{
		public int Id { get; set; }
	}
}
