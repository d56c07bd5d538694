// Stands in for the app's own server: each request version has its own copy of the enums (sign-in
// types, functionality types, store list types ...), numbered differently; the server passes values
// between them by member name, as the client's CEnumConvert does case by case.
using System;

namespace Server
{
	internal static class CEnumMap
	{
		/// <summary>The member of TTarget that bears one of the names of iValue (an enum value can have alias names).</summary>
		public static TTarget Map<TTarget>(Enum iValue) where TTarget : struct, Enum
		{
			Type clsSourceType = iValue.GetType();
			foreach (string strName in Enum.GetNames(clsSourceType))
			{
				if (Equals(Enum.Parse(clsSourceType, strName), iValue) && Enum.TryParse(strName, false, out TTarget enmResult))
				{
					return enmResult;
				}
			}
			throw new ArgumentException(clsSourceType.Name + "." + iValue + " has no counterpart in " + typeof(TTarget).Name + ".");
		}
	}
}
