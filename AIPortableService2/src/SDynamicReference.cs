/*
 * A serialisable data contract that names an assembly and a class, plus optional settings.
 * Equality compares ClassName, AssemblyName and Settings, with every Equals override and operator
 * routed through InternalEquals. The hash code is built from the concatenated names and the text
 * of Settings.
 */
using System;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    [DataContract()]
    public class SDynamicReference : IEquatable<SDynamicReference>
    {
        [DataMember()]
        public string AssemblyName = null;
        [DataMember()]
        public string ClassName = null;
        [DataMember()]
        public object Settings = null;

        public SDynamicReference()
        {
        }

        public SDynamicReference(string iAssemblyName, string iClassName)
            : this(iAssemblyName, iClassName, null)
        {
        }

        public SDynamicReference(string iAssemblyName, string iClassName, object iSettings)
        {
            this.AssemblyName = iAssemblyName;
            this.ClassName = iClassName;
            this.Settings = iSettings;
        }

        public override bool Equals(object other)
        {
            bool result = false;

            // The is test is false for null and for other types, so both return false without
            // calling InternalEquals.
            if (other != null && other is SDynamicReference)
                result = InternalEquals(this, (SDynamicReference)other);

            return result;
        }

        public override int GetHashCode()
        {
            // Null names concatenate as empty strings. Different pairs such as "ab"+"c" and
            // "a"+"bc" give the same hash, which only costs bucket collisions.
            string hashcoderesource = this.AssemblyName + this.ClassName;
            if (this.Settings != null)
                hashcoderesource += this.Settings.ToString();

            return hashcoderesource.GetHashCode();
        }

        #region ПОДДЕРЖКА EQUATABLE<SDYNAMICREFERENCE>

        public bool Equals(SDynamicReference other)
        {
            return InternalEquals(this, other);
        }
        #endregion

        #region ОПЕРАТОРЫ

        // Функция сравнения - вызывается при любой проверке на равенство

        private static bool InternalEquals(SDynamicReference iFirstValue, SDynamicReference iSecondValue)
        {
            // Two null references are equal, and one null reference is unequal. Otherwise
            // ClassName, AssemblyName and Settings are compared in that order and the first
            // mismatch stops. Names use ordinal, case-sensitive string Equals, so "X" and "x"
            // differ; Settings uses its own Equals.
            bool result = true;

            // Обрабатываем случай сравнения с null
            object oFirst = iFirstValue;
            object oSecond = iSecondValue;
            if (oFirst == null)
            {
                if (oSecond != null)
                    result = false;
            }
            else
            {
                if (oSecond == null)
                    result = false;

                // Обрабатываем случай сравнения с null в полях ссылок
                if (result)
                {
                    if (iFirstValue.ClassName == null)
                    {
                        if (iSecondValue.ClassName != null)
                            result = false;
                    }
                    else
                        result = iFirstValue.ClassName.Equals(iSecondValue.ClassName);
                }
                if (result)
                {
                    if (iFirstValue.AssemblyName == null)
                    {
                        if (iSecondValue.AssemblyName != null)
                            result = false;
                    }
                    else
                        result = iFirstValue.AssemblyName.Equals(iSecondValue.AssemblyName);
                }

                // Если необходимо - проверяем настройки
                if (result)
                {
                    if (iFirstValue.Settings == null)
                    {
                        if (iSecondValue.Settings != null)
                            result = false;
                    }
                    else
                        result = iFirstValue.Settings.Equals(iSecondValue.Settings);
                }
            }

            return result;
        }

        // Операторы равенства и неравенства

        // ==

        public static bool operator == (SDynamicReference iFirstValue, SDynamicReference iSecondValue)
        {
            return InternalEquals(iFirstValue, iSecondValue);
        }

        /// <summary>
        /// The object-typed overloads cast directly, so a non-null argument of another type throws
        /// InvalidCastException; null casts to null and compares as above.
        /// </summary>
        public static bool operator == (object iFirstValue, SDynamicReference iSecondValue)
        {
            return InternalEquals((SDynamicReference)iFirstValue, iSecondValue);
        }

        public static bool operator == (SDynamicReference iFirstValue, object iSecondValue)
        {
            return InternalEquals(iFirstValue, (SDynamicReference)iSecondValue);
        }

        // !=

        public static bool operator != (SDynamicReference iFirstValue, SDynamicReference iSecondValue)
        {
            // Each != negates the == overload with the same parameter types, so both share
            // InternalEquals.
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator != (object iFirstValue, SDynamicReference iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator != (SDynamicReference iFirstValue, object iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }
        #endregion

    }
}
