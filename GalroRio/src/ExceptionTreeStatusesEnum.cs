namespace GalroRio {
	/// <summary>
	/// No explicit values, so members are numbered 0 to 3 in order; inserting one renumbers the
	/// rest.
	/// </summary>
	public enum ExceptionTreeStatusesEnum {
		etsNone,
		etsUser,
		etsSystemHandled,
		etsSystemUnHandled,
		// Names the parts' error reports use for an unhandled system error in the tree.
		ExceptionPart = etsSystemUnHandled,
		UnexpectedError = etsSystemUnHandled
	}
}
