/*
 * Declares a callback that takes an Exception and returns an SMethodInfo.
 */
using System;

namespace GalroRio {
	public delegate SMethodInfo ExceptionLeafMethodInfoGetDelegate(Exception iException);
}
