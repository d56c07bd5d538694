/*
 * Wraps a Guid in a data-contract class that compares and tests equal against other wrappers and
 * against bare Guid values. Every CompareTo, Equals and == funnels into one of three
 * InternalCompareTo overloads. These order null before any value, treat two nulls as equal and
 * otherwise compare the wrapped Guid values. Each != is the negation of the matching ==.
 */
using System;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    /// <summary>
    /// Класс-инкапсулятор идентификатора документа. 
    /// Лучше использовать его вместо System.Guid
    /// Гуид должен передаваться таким образом, 
    /// чтобы гуид беспроблемно сериализовался в JSON
    /// </summary>
    [DataContract(IsReference = true)]
    public class SGuid : IComparable<SGuid>, IComparable, IEquatable<SGuid>, IEquatable<Guid>, IComparable<Guid>
    {
        /// <summary>
        /// Значение идентификатора документа
        /// </summary>
        [DataMember]
        public Guid Value;

        /// <summary>
        /// Конструктор копии
        /// </summary>
        public SGuid()
        {
        }

        /// <summary>
        /// Each call wraps a freshly generated Guid.
        /// </summary>
        public static SGuid NewGuid()
        {
            return new SGuid(Guid.NewGuid());
        }

        /// <summary>
        /// Returns a new instance on every read, so changing Value on one result never alters
        /// another.
        /// </summary>
        public static SGuid Empty
        {
            get
            {
                return new SGuid(Guid.Empty);
            }
        }

        /// <summary>
        /// Инициализация копии значением
        /// </summary>
        public SGuid(Guid iValue)
        {
            // The parameterless constructor leaves Value at Guid.Empty.
            this.Value = iValue;
        }

        /// <summary>
        /// Guid.Parse throws on null and on text that is not a recognised Guid format.
        /// </summary>
        public SGuid(string iValue)
        {
            this.Value = Guid.Parse(iValue);
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        int IComparable<SGuid>.CompareTo(SGuid iSecondValue)
        {
            return SGuid.InternalCompareTo(this, iSecondValue);
        }

        int IComparable<Guid>.CompareTo(Guid iSecondValue)
        {
            return SGuid.InternalCompareTo(this, iSecondValue);
        }


        /// <summary>
        /// Only SGuid and Guid arguments are compared; any other type, and null, gives 0.
        /// </summary>
        int IComparable.CompareTo(object iSecondValue)
        {
            int lintResult = 0;

            if (iSecondValue is SGuid)
            {
                lintResult = SGuid.InternalCompareTo(this, (SGuid)iSecondValue);
            }
            else if (iSecondValue is Guid)
            {
                lintResult = SGuid.InternalCompareTo(this, (Guid)iSecondValue);
            }

            return lintResult;
        }

        private static int InternalCompareTo(SGuid iFirstValue, SGuid iSecondValue)
        {
            int lintResult;

            // The casts to object make the null and identity checks below use reference
            // comparison. Without them, == would resolve to this class's own operators, which call
            // back into this method.
            object lobjFirstValue = (object)iFirstValue;
            object lobjSecondValue = (object)iSecondValue;

            if (lobjFirstValue == null && lobjSecondValue == null)
            {
                lintResult = 0;
            }
            else if (lobjFirstValue == null)
            {
                lintResult = -1;
            }
            else if (lobjSecondValue == null)
            {
                lintResult = 1;
            }
            else if (lobjFirstValue == lobjSecondValue)
            {
                // The same instance counts as equal without reading Value.
                lintResult = 0;
            }
            else
            {
                lintResult = iFirstValue.Value.CompareTo(iSecondValue.Value);
            }

            return lintResult;
        }

        private static int InternalCompareTo(SGuid iFirstValue, Guid iSecondValue)
        {
            int lintResult;

            // A null wrapper sorts before any Guid value. The mirrored overload below returns 1 in
            // the same case, so the ordering is consistent from both sides.
            if (((object)iFirstValue) == null)
            {
                lintResult = -1;
            }
            else
            {
                lintResult = iFirstValue.Value.CompareTo(iSecondValue);
            }

            return lintResult;
        }

        private static int InternalCompareTo(Guid iFirstValue, SGuid iSecondValue)
        {
            int lintResult;

            if (((object)iSecondValue) == null)
            {
                lintResult = 1;
            }
            else
            {
                lintResult = iFirstValue.CompareTo(iSecondValue.Value);
            }

            return lintResult;
        }

        /// <summary>
        /// Метод сравнения объектов, требован по определению интерфейса IEquatable
        /// </summary>
        bool IEquatable<SGuid>.Equals(SGuid iSecondValue)
        {
            bool lblnResult = false;

            // A null argument gives false, because InternalCompareTo returns 1 for it.
            if (InternalCompareTo(this, iSecondValue) == 0)
            {
                lblnResult = true;
            }

            return lblnResult;
        }


        /// <summary>
        /// Метод сравнения объектов, требован по определению интерфейса IEquatable
        /// </summary>
        bool IEquatable<Guid>.Equals(Guid iSecondValue)
        {
            bool lblnResult = false;

            if (InternalCompareTo(this, iSecondValue) == 0)
            {
                lblnResult = true;
            }

            return lblnResult;
        }

        /// <summary>
        /// Returns false for null and for types other than SGuid and Guid. A boxed Guid with the
        /// same value counts as equal.
        /// </summary>
        public override bool Equals(object iSecondValue)
        {
            bool lblnResult = false;

            if (iSecondValue is SGuid)
            {
                if (InternalCompareTo(this, (SGuid)iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }
            else if (iSecondValue is Guid)
            {
                if (InternalCompareTo(this, (Guid)iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }

            return lblnResult;
        }

        /// <summary>
        /// Hashing only Value gives equal wrappers the same hash code. A wrapper and a Guid with
        /// the same value also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// Метод проверки идентификаторов на равенство
        /// </summary>
        public static bool operator ==(SGuid iFirstValue, SGuid iSecondValue)
        {
            bool lblnResult = false;

            // Two null operands compare as equal here, whereas Equals on an instance returns false
            // for a null argument.
            if (InternalCompareTo(iFirstValue, iSecondValue) == 0)
            {
                lblnResult = true;
            }

            return lblnResult;
        }

        /// <summary>
        /// Метод проверки идентификаторов на равенство
        /// </summary>
        public static bool operator ==(SGuid iFirstValue, Guid iSecondValue)
        {
            bool lblnResult = false;

            if (InternalCompareTo(iFirstValue, iSecondValue) == 0)
            {
                lblnResult = true;
            }

            return lblnResult;
        }

        /// <summary>
        /// Метод проверки идентификаторов на равенство
        /// </summary>
        public static bool operator ==(Guid iFirstValue, SGuid iSecondValue)
        {
            bool lblnResult = false;

            if (InternalCompareTo(iFirstValue, iSecondValue) == 0)
            {
                lblnResult = true;
            }

            return lblnResult;
        }

        /// <summary>
        /// Метод проверки идентификаторов на равенство
        /// </summary>
        public static bool operator ==(object iFirstValue, SGuid iSecondValue)
        {
            bool lblnResult = false;

            // The left operand must be an SGuid or a boxed Guid. Anything else, including null,
            // gives false even when the right operand is also null.
            if (iFirstValue is SGuid)
            {
                if (InternalCompareTo((SGuid)iFirstValue, iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }
            else if (iFirstValue is Guid)
            {
                if (InternalCompareTo((Guid)iFirstValue, iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }

            return lblnResult;
        }

        /// <summary>
        /// Метод проверки идентификаторов на равенство
        /// </summary>
        public static bool operator ==(SGuid iFirstValue, object iSecondValue)
        {
            bool lblnResult = false;


            // Same rule as above with the sides swapped: a right operand of any other type, or
            // null, gives false.
            if (iSecondValue is SGuid)
            {
                if (InternalCompareTo(iFirstValue, (SGuid)iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }
            else if (iSecondValue is Guid)
            {
                if (InternalCompareTo(iFirstValue, (Guid)iSecondValue) == 0)
                {
                    lblnResult = true;
                }
            }

            return lblnResult;
        }

        public static bool operator !=(SGuid iFirstValue, SGuid iSecondValue)
        {
            // Each != delegates to the matching == overload, so null handling is the same.
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator !=(SGuid iFirstValue, Guid iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator !=(Guid iFirstValue, SGuid iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator !=(object iFirstValue, SGuid iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        public static bool operator !=(SGuid iFirstValue, object iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }
    }
}
