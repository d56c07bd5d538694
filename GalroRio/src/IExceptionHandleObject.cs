namespace GalroRio {
	/// <summary>
	/// Implemented by no class. A static method passes null as its object; with overloads for
	/// IExceptionHandle and IExceptionHandleMethod alone that null literal is ambiguous, and the
	/// overloads that take this interface (it is both) are chosen for it.
	/// </summary>
	public interface IExceptionHandleObject : IExceptionHandle, IExceptionHandleMethod {
	}
}
