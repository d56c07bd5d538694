/*
 * Pairs a MethodBase with a Type that is stored separately as ReflectedType.
 */
using System;
using System.Reflection;

namespace GalroRio
{
    public class SMethodInfo
    {
        public MethodBase Method;

        public Type ReflectedType;
    }
}
