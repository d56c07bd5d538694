namespace GalroRio {
	/// <summary>
	/// Explicit values keep the numbers stable; None is 0, the default.
	/// </summary>
	public enum MethodErrorHandleTypesEnum {
		None = 0,
		Public = 1,
		Private = 2,
		NoErrorRaise = 3,
		Constructor = 4,
		ChildObjectsDispose = 5,
		UnmanagedResourceFree = 6,
		ExceptionHandle = 7,
		IsolationLevel = 8
	}
}
