/*
 * Converts type names between the form they travel in and the form the local runtime can resolve,
 * in both directions, using a map from each type's full name to the assembly that exports it.
 * Going out, any type found in the map is written by full name alone; coming in, a bare name gets
 * its assembly part added back only when the map points outside the assembly that holds string.
 * Generic names are split into their definition and arguments, each part is converted on its own,
 * and the name is rebuilt. Results are cached per input, so assemblies must be registered through
 * AssemblyByTypeFill before names involving their types are first converted.
 */
using GalroRio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace AIPortableService2
{
    /// <summary>
    /// PCL. Класс для преобразования полных имен типов .NET Framework в формат .NET Compact Framework и обратно
    /// </summary>
    public static class CTypeName
    {
        /// <summary>
        /// Assembly that holds string. Names of its types are returned without an assembly part on
        /// deserialization, because Type.GetType searches that assembly for bare names anyway.
        /// </summary>
        private static Assembly mclsCoreAssembly;

        /// <summary>
        /// Cache from a type's assembly-qualified name to its computed outgoing name. It is only
        /// ever added to, so an entry keeps the form it had when first computed.
        /// </summary>
        private static Dictionary<string, SRuntimeTypeSerializationName> mdicNamesForSerialization;

        /// <summary>
        /// Cache from an incoming type name to its locally resolvable name. It is only ever added
        /// to, always under a lock on itself.
        /// </summary>
        private static Dictionary<string, string> mdicNamesForDeserialization;

        /// <summary>
        /// Maps a full type name to the first assembly registered as exporting it. Both conversion
        /// directions read it; the static constructor and AssemblyByTypeFill write it.
        /// </summary>
        private static Dictionary<string, Assembly> mdicAssemblyByTypeName;

        /// <summary>
        /// Creates the caches and seeds the assembly map from three framework assemblies.
        /// </summary>
        static CTypeName()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static);

                mdicAssemblyByTypeName = new Dictionary<string, Assembly>();

                mdicNamesForSerialization = new Dictionary<string, SRuntimeTypeSerializationName>();

                mdicNamesForDeserialization = new Dictionary<string, string>();

                mclsCoreAssembly = typeof(string).Assembly;

                // The core assembly is filled first, so a full name it shares with a later
                // assembly stays mapped to it. If two of these calls name the same assembly, the
                // later call adds nothing.
                InternalAssemblyByTypeFill(mclsCoreAssembly, mdicAssemblyByTypeName);
                InternalAssemblyByTypeFill(typeof(HashSet<>).Assembly, mdicAssemblyByTypeName);
                InternalAssemblyByTypeFill(typeof(Assembly).Assembly, mdicAssemblyByTypeName);
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockStaticOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static);
            }
        }

        /// <summary>
        /// Функция возвращает имя типа для десериализации. 
        /// В функции производится преобразование 
        /// типа из серверного автомата в формат .NET Compact Framework
        /// </summary>
        public static string NameForDeserializationGet(string iSerializedTypeName)
        {
            string lstrResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, "iSerializedTypeName", iSerializedTypeName);

                // Lookup, conversion and insert all run under one lock. Two callers with the same
                // new name therefore can't both reach Add, which would throw on the duplicate key.
                lock (mdicNamesForDeserialization)
                {
                    if (!mdicNamesForDeserialization.TryGetValue(iSerializedTypeName, out lstrResult))
                    {
                        // The recursive conversion runs once per distinct input string. Its nested
                        // parts are not cached separately.
                        lstrResult = InternalNameForDeserializationGet(iSerializedTypeName);

                        mdicNamesForDeserialization.Add(iSerializedTypeName, lstrResult);
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, lstrResult);
            }

            return lstrResult;
        }

        /// <summary>
        /// Функция возвращает имя типа для десериализации. 
        /// В функции производится преобразование 
        /// типа из серверного автомата в формат .NET Compact Framework
        /// </summary>
        /// <param name="iSerializedTypeName">Имя типа .NET Framework</param>
        /// <returns>Имя типа .NET Compact Framework</returns>
        private static string InternalNameForDeserializationGet(string iSerializedTypeName)
        {
            string lstrResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, "iSerializedTypeName", iSerializedTypeName);

                string lstrGenericTypeDefinition;
                List<string> lilstGenericTypeParameters;

                // A '[' after the first character marks a generic or array name. Example:
                // System.Collections.Generic.HashSet`1[[System.Int32]] splits into the definition
                // System.Collections.Generic.HashSet`1 and the single argument System.Int32.
                if (TryGenericTypeNameParse(iSerializedTypeName, out lstrGenericTypeDefinition, out lilstGenericTypeParameters))
                {
                    string lstrGenericTypeDefinitionName = InternalNameForDeserializationGet(lstrGenericTypeDefinition);

                    List<string> lilstGenericTypeParameterAssemblyQualifiedNames = new List<string>(lilstGenericTypeParameters.Count);
                    foreach (string lstrGenericTypeParameterTypeName in lilstGenericTypeParameters)
                    {
                        // Each converted argument is wrapped in its own brackets again. The
                        // runtime's name syntax needs this because an argument may carry an
                        // assembly part that contains commas.
                        lilstGenericTypeParameterAssemblyQualifiedNames.Add("[" + InternalNameForDeserializationGet(lstrGenericTypeParameterTypeName) + "]");
                    }

                    string lstrGenericTypeParameterAssemblyQualifiedNames = string.Empty;
                    foreach (string lstrGenericTypeParameterAssemblyQualifiedName in lilstGenericTypeParameterAssemblyQualifiedNames)
                    {
                        if (lstrGenericTypeParameterAssemblyQualifiedNames.Length > 0) lstrGenericTypeParameterAssemblyQualifiedNames += ",";
                        lstrGenericTypeParameterAssemblyQualifiedNames += lstrGenericTypeParameterAssemblyQualifiedName;
                    }
                    // The arguments are joined with commas and the whole list is bracketed, giving
                    // [[A],[B]] for two arguments.
                    lstrGenericTypeParameterAssemblyQualifiedNames = "[" + lstrGenericTypeParameterAssemblyQualifiedNames + "]";
                    // An array name such as System.Int32[] yields an empty argument list. In that
                    // case the original span from the first '[' to the last ']' is reused, and the
                    // result is System.Int32[] again.
                    if (lilstGenericTypeParameters.Count == 0) lstrGenericTypeParameterAssemblyQualifiedNames = iSerializedTypeName.Substring(iSerializedTypeName.IndexOf("["), iSerializedTypeName.LastIndexOf("]") - iSerializedTypeName.IndexOf("[") + 1);

                    // The argument list must sit between the type name and its assembly part.
                    // Example: if the definition converts to System.Collections.Generic.HashSet`1
                    // followed by ", " and an assembly's full name, the comma is at index 36. The
                    // result is the name, then [[System.Int32]], then the unchanged assembly part.
                    int lintCommaIndex = lstrGenericTypeDefinitionName.IndexOf(",");
                    if (lintCommaIndex > 0)
                    {
                        lstrResult = lstrGenericTypeDefinitionName.Substring(0, lintCommaIndex) + lstrGenericTypeParameterAssemblyQualifiedNames + lstrGenericTypeDefinitionName.Substring(lintCommaIndex);
                    }
                    else
                    {
                        lstrResult = lstrGenericTypeDefinitionName + lstrGenericTypeParameterAssemblyQualifiedNames;
                    }

                }
                else if (!iSerializedTypeName.Contains(","))
                {
                    Assembly lsdInfo;
                    // A bare name is looked up in the assembly map. Names not found there are
                    // returned unchanged, for Type.GetType to resolve in its default places.
                    if (mdicAssemblyByTypeName.TryGetValue(iSerializedTypeName, out lsdInfo))
                    {
                        // A type mapped to any assembly other than the core one gets ", " plus
                        // that assembly's full name appended. This lets Type.GetType find it
                        // outside the calling and core assemblies.
                        if (lsdInfo != mclsCoreAssembly)
                        {
                            lstrResult = iSerializedTypeName + ", " + lsdInfo.FullName;
                        }
                        else
                        {
                            lstrResult = iSerializedTypeName;
                        }
                    }
                    else
                    {
                        lstrResult = iSerializedTypeName;
                    }
                }
                else
                {
                    // A name that already carries an assembly part passes through untouched.
                    lstrResult = iSerializedTypeName;
                }
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionPrivateOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, lstrResult);
            }

            return lstrResult;
        }

        /// <summary>
        /// Splits a name at its first '[' and last ']'. The definition is the text before and after
        /// the brackets, so a trailing assembly part stays attached to it; the arguments are the
        /// top-level bracketed groups inside. Returns false, with null outputs, when there is no
        /// '[' or the '[' is the first character.
        /// </summary>
        private static bool TryGenericTypeNameParse(string iTypeName, out string oGenericTypeDefinition, out List<string> oGenericTypeParameters)
        {
            bool lblnResult = false;
            string lstrGenericTypeDefinition = null;
            List<string> lilstGenericTypeParameters = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, "iTypeName", iTypeName);

                int lintGenericSignBeginIndex = iTypeName.IndexOf("[");
                if (lintGenericSignBeginIndex > 0)
                {
                    int lintGenericSignEndIndex = iTypeName.LastIndexOf("]");
                    lblnResult = true;
                    // Example: for List`1[[System.Int32]], followed by an assembly part, the
                    // definition becomes List`1 followed by that same assembly part.
                    lstrGenericTypeDefinition = iTypeName.Substring(0, lintGenericSignBeginIndex) + iTypeName.Substring(lintGenericSignEndIndex + 1);
                    lilstGenericTypeParameters = new List<string>();
                    string lstrGenericTypeParameters = iTypeName.Substring(lintGenericSignBeginIndex + 1, lintGenericSignEndIndex - lintGenericSignBeginIndex - 1);
                    int lintBeginCharacterIndex;
                    string lstrCharacter;
                    int lintBracketDepth = 0;
                    int lintGenericInterjacentTypeBeginCharacterIndex = 0;
                    for (lintBeginCharacterIndex = 0; lintBeginCharacterIndex < lstrGenericTypeParameters.Length; lintBeginCharacterIndex++)
                    {
                        lstrCharacter = lstrGenericTypeParameters.Substring(lintBeginCharacterIndex, 1);
                        if (lstrCharacter == "[")
                        {
                            lintBracketDepth++;
                            // Only a '[' at depth 1 starts an argument, and only the return to
                            // depth 0 ends it. For the inner text [System.Int32[]], the argument
                            // System.Int32[] therefore stays whole. Commas between groups are
                            // skipped.
                            if (lintBracketDepth == 1)
                            {
                                lintGenericInterjacentTypeBeginCharacterIndex = lintBeginCharacterIndex;
                            }
                        }
                        else if (lstrCharacter == "]")
                        {
                            lintBracketDepth--;
                            if (lintBracketDepth == 0)
                            {
                                string lstrGenericParameterTypeName = lstrGenericTypeParameters.Substring(lintGenericInterjacentTypeBeginCharacterIndex + 1, lintBeginCharacterIndex - lintGenericInterjacentTypeBeginCharacterIndex - 1);
                                lilstGenericTypeParameters.Add(lstrGenericParameterTypeName);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionPrivateOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, lblnResult);
            }

            oGenericTypeDefinition = lstrGenericTypeDefinition;
            oGenericTypeParameters = lilstGenericTypeParameters;

            return lblnResult;
        }

        /// <summary>
        /// Метод преобразующий имя типа .NET Compact Framework в
        /// формат .NET Framework для последующей передачи
        /// имени типа на сервер .NET Framework
        /// </summary>
        /// <param name="iType">Тип .NET Compact Framework</param>
        /// <returns>Имя типа .NET Framework</returns>
        public static string NameForSerializationGet(this Type iType)
        {
            string lstrResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, "iType", iType);

                SRuntimeTypeSerializationName structNameForSerialization;
                lock (mdicNamesForSerialization)
                {
                    // The cache is keyed by assembly-qualified name, and the Type itself is stored
                    // beside the computed name.
                    if (!mdicNamesForSerialization.TryGetValue(iType.AssemblyQualifiedName, out structNameForSerialization))
                    {
                        structNameForSerialization = new SRuntimeTypeSerializationName();
                        structNameForSerialization.Type = iType;
                        structNameForSerialization.SerializationName = InternalNameForSerializationGet(iType);

                        mdicNamesForSerialization.Add(iType.AssemblyQualifiedName, structNameForSerialization);
                    }
                }

                lstrResult = structNameForSerialization.SerializationName;
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, lstrResult);
            }

            return lstrResult;
        }

        /// <summary>
        /// Builds the outgoing name. A closed generic is rebuilt from its definition and arguments
        /// with the same bracket layout the incoming side parses. Any other type is written as its
        /// bare full name if the map knows it, and otherwise as its assembly-qualified name.
        /// Example: for List&lt;int&gt;, with List`1 and System.Int32 both mapped, the result is
        /// System.Collections.Generic.List`1[[System.Int32]].
        /// </summary>
        private static string InternalNameForSerializationGet(Type iType)
        {
            string lstrResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, "iType", iType);

                // Open generic definitions skip this branch and are named by full name alone,
                // which also ends the recursion on the definition.
                if (iType.IsGenericType == true && iType.IsGenericTypeDefinition == false)
                {
                    Type lclsGenericTypeDefinition = iType.GetGenericTypeDefinition();
                    Type[] lastrGenericTypeParameterTypes = iType.GetGenericArguments();

                    string lstrGenericTypeDefinitionName = InternalNameForSerializationGet(lclsGenericTypeDefinition);

                    List<string> lilstGenericTypeParameterAssemblyQualifiedNames = new List<string>(lastrGenericTypeParameterTypes.Length);
                    foreach (Type lclsGenericTypeParameterType in lastrGenericTypeParameterTypes)
                    {
                        lilstGenericTypeParameterAssemblyQualifiedNames.Add("[" + InternalNameForSerializationGet(lclsGenericTypeParameterType) + "]");
                    }

                    string lstrGenericTypeParameterAssemblyQualifiedNames = string.Empty;
                    foreach (string lstrGenericTypeParameterAssemblyQualifiedName in lilstGenericTypeParameterAssemblyQualifiedNames)
                    {
                        if (lstrGenericTypeParameterAssemblyQualifiedNames.Length > 0) lstrGenericTypeParameterAssemblyQualifiedNames += ",";
                        lstrGenericTypeParameterAssemblyQualifiedNames += lstrGenericTypeParameterAssemblyQualifiedName;
                    }
                    lstrGenericTypeParameterAssemblyQualifiedNames = "[" + lstrGenericTypeParameterAssemblyQualifiedNames + "]";

                    int lintCommaIndex = lstrGenericTypeDefinitionName.IndexOf(",");
                    if (lintCommaIndex > 0)
                    {
                        lstrResult = lstrGenericTypeDefinitionName.Substring(0, lintCommaIndex) + lstrGenericTypeParameterAssemblyQualifiedNames + lstrGenericTypeDefinitionName.Substring(lintCommaIndex);
                    }
                    else
                    {
                        lstrResult = lstrGenericTypeDefinitionName + lstrGenericTypeParameterAssemblyQualifiedNames;
                    }
                }
                else
                {
                    // Dropping the assembly part relies on NameForDeserializationGet restoring it
                    // from the same map.
                    if (mdicAssemblyByTypeName.ContainsKey(iType.FullName))
                    {
                        lstrResult = iType.FullName;
                    }
                    else
                    {
                        lstrResult = iType.AssemblyQualifiedName;
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionPrivateOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionPrivate, lstrResult);
            }

            return lstrResult;
        }

        /// <summary>
        /// Метод заполнения кэша сборок по именам типов
        /// </summary>
        public static void AssemblyByTypeFill(Type iType)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, "iType", iType);

                // Registers every exported type of the given type's assembly. Names already held
                // in either conversion cache are not recomputed.
                InternalAssemblyByTypeFill(iType.Assembly, mdicAssemblyByTypeName);
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal);
            }
        }

        /// <summary>
        /// Метод заполнения кэша сборок по именам типов
        /// </summary>
        public static void AssemblyByTypeFill(Assembly iAssembly)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, "iAssembly", iAssembly);

                // Same registration as the overload above, starting directly from the assembly.
                InternalAssemblyByTypeFill(iAssembly, mdicAssemblyByTypeName);
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal);
            }
        }

        /// <summary>
        /// Adds each exported type's full name, with this assembly, while holding a lock on the
        /// map.
        /// </summary>
        internal static void InternalAssemblyByTypeFill(Assembly iAssembly, Dictionary<string, Assembly> iAssemblyByTypeName)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal, "iAssembly", iAssembly, "iAssemblyByTypeName", iAssemblyByTypeName);

                lock (iAssemblyByTypeName)
                {
                    foreach (Type lclsType in iAssembly.GetExportedTypes())
                    {
                        Assembly lclsCachedAssembly;
                        // A name already present keeps its earlier assembly, so registration order
                        // decides which assembly wins. Registering the same assembly twice changes
                        // nothing.
                        if (!iAssemblyByTypeName.TryGetValue(lclsType.FullName, out lclsCachedAssembly))
                        {
                            iAssemblyByTypeName.Add(lclsType.FullName, iAssembly);
                        }
                        else if (lclsCachedAssembly != iAssembly)
                        {
                            if (CApplication.RuntimeMode == RuntimeModesEnum.Release)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CExceptionService.BodyProcessTryBlockFunctionOperatorExceptionCatch(e);
            }
            finally
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNormal);
            }
        }

    }
}
