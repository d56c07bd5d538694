namespace GalroRio {
	/// <summary>
	/// Explicit values keep the numbers stable; None is 0, the default.
	/// </summary>
	public enum RuntimeTypesEnum {
		None = 0,
		Silverlight = 1,
		NETFramework = 2,
		WindowsStore8_1 = 3,
		Android = 4,
		IOS = 5,
		UWP = 6,
		// Runtimes the parts tell apart from the ones above.
		Debug = 7,
		Galaxy = 8,
		WindowsPhone8_x86 = 9,
		// Names the parts use for the runtimes above.
		Browser = Silverlight,
		WPF = NETFramework,
		Windows81_x86 = WindowsStore8_1,
		WindowsPad = WindowsStore8_1,
		WSAPMA = WindowsStore8_1,
		Android_ARM = Android,
		Mobile = Android,
		XAndroid = Android,
		iOS = IOS,
		iOS_ARM = IOS,
		IPhone = IOS,
		XiOS = IOS,
		Windows = UWP
	}
}
