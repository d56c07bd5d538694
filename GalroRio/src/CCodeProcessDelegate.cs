namespace GalroRio {
	/// <summary>
	/// Code run by CExceptionService.ErrorHandle in the frame of a method.
	/// </summary>
	public delegate void CCodeProcessDelegate();

	/// <summary>
	/// Function run by CExceptionService.ErrorHandle in the frame of a method.
	/// </summary>
	public delegate TResult CCodeProcessFuncDelegate<TResult>();
}
