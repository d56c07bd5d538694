/*
 * A name/value pair returned by IExceptionParametersProvider.ParametersGet; StructureInfoGet
 * records each Value as a field called Name.
 */
using System;

namespace GalroRio
{
    public class SExceptionParameter
    {
        public String Name;

        public Object Value;

        public SExceptionParameter(
            String iName,
            Object iValue)
        {
            Name = iName;
            Value = iValue;
        }
    }
}
