/*
 * Holds two string constants naming an event method and a function-call method.
 */
using System;

namespace XAWebView1
{
	public class CDecl
	{
		public const String EVENT_METHOD = "OnEventMethod";
		public const String FUNCTION_CALL_METHOD = "OnFunctionCallMethod";

		public CDecl() : base()
		{
		}
	}
}
