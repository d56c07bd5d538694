using System;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Компонент для которого задаются настройки
    /// </summary>
    public class SComponent : IEquatable<SComponent>
    {
        /// <summary>
        /// Идентификатор скина.
        /// </summary>
        ComponentSkinEnum Skin;

        /// <summary>
        /// Заменяемый компонент.
        /// </summary>
        String ForComponent;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public SComponent()
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iSkin">Идентификатор скина.</param>
        public SComponent(ComponentSkinEnum iSkin)
            : this()
        {
            // Skin and ForComponent are private and set only in constructors, so a key never
            // changes after construction and stays valid inside a dictionary.
            Skin = iSkin;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iSkin">Идентификатор скина.</param>
        /// <param name="iForComponent">Заменяемый компонент.</param>
        public SComponent(ComponentSkinEnum iSkin, String iForComponent)
            : this(iSkin)
        {
            ForComponent = iForComponent;
        }

        /// <summary>
        /// Проверка на равенство.
        /// </summary>
        /// <param name="other">Сравниваемый объект.</param>
        /// <returns>Признак равенства.</returns>
        public override bool Equals(Object other)
        {
            bool lblnEquals = false;
            // A null argument or an object of another type gives false rather than an exception.
            if (!Object.ReferenceEquals(other, null) && other is SComponent)
            {
                lblnEquals = InternalEquals(this, (SComponent)other);
            }
            return lblnEquals;
        }

        /// <summary>
        /// Получение хэш-кода.
        /// </summary>
        /// <returns>Хэш-код.</returns>
        public override int GetHashCode()
        {
            // A null ForComponent concatenates as an empty string, so (StartupPageSkin, null) and
            // (StartupPageSkin, "") get the same hash from "StartupPageSkin" while Equals still
            // tells them apart. Likewise (X, "ab") hashes the same as any key whose text joins to
            // the same string; equality still separates them.
            return (Skin.ToString() + ForComponent).GetHashCode();
        }

        /// <summary>
        /// Проверка на равенство.
        /// </summary>
        /// <param name="other">Сравниваемый объект.</param>
        /// <returns>Признак равенства.</returns>
        public bool Equals(SComponent other)
        {
            return InternalEquals(this, other);
        }

        #region Операции сравнения

        /// <summary>
        /// Проверка на равенство двух объектов 
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки.</returns>
        private static bool InternalEquals(SComponent iFirstValue, SComponent iSecondValue)
        {
            bool lblnEquals = true;
            // Two null references count as equal.
            if (Object.ReferenceEquals(iFirstValue, null))
            {
                if (!Object.ReferenceEquals(iSecondValue, null))
                {
                    lblnEquals = false;
                }
            }
            else
            {
                if (Object.ReferenceEquals(iSecondValue, null))
                {
                    lblnEquals = false;
                }
                if (lblnEquals)
                {
                    lblnEquals = iFirstValue.Skin.Equals(iSecondValue.Skin);
                }
                if (lblnEquals)
                {
                    if (iFirstValue.ForComponent == null)
                    {
                        if (iSecondValue.ForComponent != null)
                        {
                            lblnEquals = false;
                        }
                    }
                    else
                    {
                        // This is an ordinal, case-sensitive comparison, so "Main" and "main" are
                        // different keys.
                        lblnEquals = iFirstValue.ForComponent.Equals(iSecondValue.ForComponent);
                    }
                }
            }
            return lblnEquals;
        }

        /// <summary>
        /// Перегрузка операции сравнения на равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки.</returns>
        public static Boolean operator ==(SComponent iFirstValue, SComponent iSecondValue)
        {
            return InternalEquals(iFirstValue, iSecondValue);
        }

        /// <summary>
        /// Перегрузка операции сравнения на равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки.</returns>
        public static Boolean operator ==(SComponent iFirstValue, Object iSecondValue)
        {
            // The cast throws InvalidCastException when the object is not an SComponent, unlike
            // Equals(object), which returns false. A null object casts to null and compares
            // through the null rules above.
            return InternalEquals(iFirstValue, (SComponent)iSecondValue);
        }

        /// <summary>
        /// Перегрузка операции сравнения на равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки.</returns>
        public static Boolean operator ==(Object iFirstValue, SComponent iSecondValue)
        {
            return InternalEquals((SComponent)iFirstValue, iSecondValue);
        }

        /// <summary>
        /// Перегрузка операции сравнения на не равенство равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки</returns>
        public static Boolean operator !=(SComponent iFirstValue, SComponent iSecondValue)
        {
            // Defined as the negation of ==, so null handling and the cast behaviour are the same.
            return !(iFirstValue == iSecondValue);
        }

        /// <summary>
        /// Перегрузка операции сравнения на не равенство равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки</returns>
        public static Boolean operator !=(SComponent iFirstValue, Object iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        /// <summary>
        /// Перегрузка операции сравнения на не равенство равенство.
        /// </summary>
        /// <param name="iFirstValue">Первый объект.</param>
        /// <param name="iSecondValue">Второй объект</param>
        /// <returns>Результат проверки</returns>
        public static Boolean operator !=(Object iFirstValue, SComponent iSecondValue)
        {
            return !(iFirstValue == iSecondValue);
        }

        #endregion
    }
}
