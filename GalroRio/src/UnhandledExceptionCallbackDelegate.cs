/*
 * Declares a callback that takes one CException and returns nothing.
 */
namespace GalroRio {
	public delegate void UnhandledExceptionCallbackDelegate(CException iException);
}
