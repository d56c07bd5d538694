/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace GalroRio {
	public delegate void CallStackItemRemoveDelegate();
}
