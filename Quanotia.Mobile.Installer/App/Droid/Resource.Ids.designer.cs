namespace Quanotia.Mobile.Installer.App.Droid
{
	// Metadata.xml XPath class reference: path="/resources/class[@name='Resource']"
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		
		public partial class Drawable
		{
			
					// aapt resource value: 0x7F07008A
					public const int eye = 2131165322;

					// aapt resource value: 0x7F07008B
					public const int eye_off = 2131165323;

					// aapt resource value: 0x7F0700A1
					public const int ic_eye = 2131165345;

					// aapt resource value: 0x7F0700A2
					public const int ic_eye_off = 2131165346;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Layout
		{
			
					// aapt resource value: 0x7F0C0060
					public const int Tabbar = 2131492960;

					// aapt resource value: 0x7F0C0061
					public const int Toolbar = 2131492961;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Styleable
		{
			
			private Styleable()
			{
			}
		}
		
		public class Xml
		{
			
					// aapt resource value: 0x7F110000
					public const int file_paths = 2131820544;

					// aapt resource value: 0x7F110001
					public const int image_share_filepaths = 2131820545;

					// aapt resource value: 0x7F110002
					public const int standalone_badge = 2131820546;

					// aapt resource value: 0x7F110003
					public const int standalone_badge_gravity_bottom_end = 2131820547;

					// aapt resource value: 0x7F110004
					public const int standalone_badge_gravity_bottom_start = 2131820548;

					// aapt resource value: 0x7F110005
					public const int standalone_badge_gravity_top_start = 2131820549;

					// aapt resource value: 0x7F110006
					public const int standalone_badge_offset = 2131820550;

					// aapt resource value: 0x7F110007
					public const int xamarin_essentials_fileprovider_file_paths = 2131820551;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
