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
		UWP = 6
	}
}
