/*
 * Declares a callback that takes one String and returns nothing.
 */
using System;

namespace GalroRio {
	public delegate void MessageToLogAddDelegate(String iMessage);
}
