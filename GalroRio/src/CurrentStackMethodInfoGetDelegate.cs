/*
 * Declares a callback that maps an Int32 stack index to an SMethodInfo.
 */
using System;

namespace GalroRio {
	public delegate SMethodInfo CurrentStackMethodInfoGetDelegate(Int32 iStackIndex);
}
