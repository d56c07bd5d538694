/*
 * Declares a callback that takes an instance, a declaring Type and a method ID string.
 */
using System;

namespace GalroRio {
	public delegate void CallStackItemAppendDelegate(Object iInstance, Type iCallingMethodDeclaringType, String iCallingMethodID);
}
