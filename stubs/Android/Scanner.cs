/*
 * Stand-in for the ZXing.Mobile scanner (a device's camera): Scan opens the camera and waits; the
 * device answers it with the code it is shown, as a ZXing.Result of the ZXing.Net package, or with
 * null when the user backs out.
 */
using System.Threading.Tasks;
using Android;
using Android.App;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		public static void Initialize(Application app)
		{
		}

		public Task<ZXing.Result> Scan()
		{
			Device.Camera = new TaskCompletionSource<ZXing.Result>();
			return Device.Camera.Task;
		}
	}

	public class Resource
	{
		public class Id
		{
			public static int contentFrame;
		}

		public class Layout
		{
			public static int zxingscanneractivitylayout;
			public static int zxingscannerfragmentlayout;
		}
	}
}
