/*
 * Declares a callback that takes no arguments and returns a String.
 */
using System;

namespace GalroRio {
	public delegate String CurrentStackStringViewGetDelegate();
}
