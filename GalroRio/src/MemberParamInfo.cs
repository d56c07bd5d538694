using System;

namespace GalroRio
{
    /// <summary>
    /// A named parameter of a method, for the debug forms (DebugMethodBegin, DebugMethodEnd).
    /// </summary>
    public class MemberParamInfo : SExceptionParameter
    {
        public MemberParamInfo(
            String iName,
            Object iValue) : base(iName, iValue)
        {
        }
    }
}
