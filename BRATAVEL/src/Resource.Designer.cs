#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("BRATAVEL.Resource", IsApplication=true)]

namespace BRATAVEL {
  	using System;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
	    static Resource() {
	        Android.Runtime.ResourceIdManager.UpdateIdValues();
	    }

	    public static void UpdateIdValues() {
	        ZXing.Mobile.Resource.Id.contentFrame = 2130903045;
	        ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = 2130968580;
	        ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = 2130968581;
	    }

	    public Resource() {
	    }

		public class Attribute {
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute() {
			}
		}
		public class Color {
			
			public const int black = 2130771968;
			
			public const int blue = 2130771969;
			
			public const int color_accent = 2130771970;
			
			public const int color_primary = 2130771971;
			
			public const int color_primary_dark = 2130771972;
			
			public const int darkblue = 2130771973;
			
			public const int darkred = 2130771974;
			
			public const int grayColor = 2130771975;
			
			public const int green = 2130771976;
			
			public const int pink = 2130771977;
			
			public const int pressed_color = 2130771978;
			
			public const int red = 2130771979;
			
			public const int regbtncolor = 2130771980;
			
			public const int themecolor = 2130771981;
			
			public const int whiteColor = 2130771982;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color() {
			}
		}
		public class Drawable {
			
			public const int alert_border = 2130837504;
			
			public const int btn_border_blue = 2130837505;
			
			public const int error_message = 2130837506;
			
			public const int Icon = 2130837507;
			
			public const int network_icon = 2130837508;
			
			public const int no_net = 2130837512;
			
			public const int progress = 2130837509;
			
			public const int progress_circle = 2130837510;
			
			public const int Settings = 2130837513;
			
			public const int splash_screen = 2130837511;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable() {
			}
		}
		public class Id {
			
			public const int btnGotoHome = 2130903041;
			
			public const int btnNo = 2130903042;
			
			public const int btnRefresh = 2130903057;
			
			public const int btnRetry = 2130903043;
			
			public const int btnRetryConnection = 2130903058;
			
			public const int btnYes = 2130903044;
			
			public const int contentFrame = 2130903045;
			
			public const int imagenotileft = 2130903046;
			
			public const int imgError = 2130903047;
			
			public const int imgIcon = 2130903059;
			
			public const int lnrNoInterNetConnection = 2130903048;
			
			public const int lnrshowWebview = 2130903049;
			
			public const int networkLayout = 2130903060;
			
			public const int ProgressBar = 2130903040;
			
			public const int progressBar1 = 2130903061;
			
			public const int progressBarLoading = 2130903050;
			
			public const int textView = 2130903051;
			
			public const int title = 2130903052;
			
			public const int txtEarnedPoints = 2130903053;
			
			public const int txtErrorDesc = 2130903054;
			
			public const int txtMessage = 2130903062;
			
			public const int txtScreenSubTitle = 2130903063;
			
			public const int txtScreenTitle = 2130903064;
			
			public const int txtsuccessfullymsg = 2130903055;
			
			public const int ViewLayout = 2130903065;
			
			public const int webView = 2130903056;

			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id() {
			}
		}
		public class Layout {
			
			public const int activity_custom_notification = 2130968576;
			
			public const int confirmation_dialog = 2130968577;
			
			public const int custom_progress_dialog = 2130968578;
			
			public const int Main = 2130968579;
			
			public const int progress_dialog = 2130968582;
			
			public const int WebView = 2130968583;

			public const int zxingscanneractivitylayout = 2130968580;
			
			public const int zxingscannerfragmentlayout = 2130968581;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout() {
			}
		}
		public class Raw {
			
			public const int beep = 2131034112;
			
			public const int scanner_beep = 2131034113;
			
			static Raw() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class String {
			
			public const int ApplicationName = 2131099648;
			
			public const int Hello = 2131099649;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String() {
			}
		}
		
		public class Style {
			
			public const int AppTheme = 2131165184;
			
			public const int btnstyles = 2131165186;
			
			public const int Theme_Splash = 2131165185;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
