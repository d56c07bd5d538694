using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using GalroRio;


namespace AIPortableService2
{
	#region СBitrate

	/// <summary>
	/// Класс описывает скорость передачи данных.
	/// </summary>
	/// <remarks>
	/// <br>Класс является неизменяемым и его экземпляры могут быть безопасно использованы в параллельных потоках.</br>
	/// </remarks>
	[DataContract]
	public struct CBitrate: IEquatable<CBitrate>, IComparable<CBitrate>
	{
		#region constants, fields, events and delegates

		/// <summary>
		/// Значение класса.
		/// </summary>
		[DataMember]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal long mlngValue;

		#endregion constants, fields, events and delegates

		#region public functions

		#region общие статические методы и свойства

		/// <summary>
		/// Свойство возвращает пустую скорость передачи данных 0 бит в секунду.
		/// </summary>
		/// <value>
		/// <br>Пустая скорость передачи данных.</br>
		/// <br></br>
		/// </value>
		public static CBitrate Zero
		{
			get
			{
				// The default struct value holds zero bits per second, so Zero equals new
				// CBitrate().
				var result = new CBitrate();

				return result;
			}
		}

		/// <summary>
		///   Создание объекта из количества БАЙТ в секунду.
		/// </summary>
		/// <param name="iBytesPerSecond">
		///   <para>Количество БАЙТ в секунду.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Объект, характеризующий скорость передачи данных.</para>
		///   <para />
		/// </returns>
		public static CBitrate FromBytesPerSecond(long iBytesPerSecond)
		{
			// Stored in bits: 10 bytes per second become 80 bits per second. The multiplication
			// has no overflow check in this code.
			var result = new CBitrate()
							{
								Value = iBytesPerSecond*Convert.ToInt64(8)
							};

			return result;
		}

		/// <summary>
		///   Создание объекта из количества БИТ в секунду.
		/// </summary>
		/// <param name="iBitsPerSecond">
		///   <para>Количество БИТ в секунду.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Объект, характеризующий скорость передачи данных.</para>
		///   <para />
		/// </returns>
		public static CBitrate FromBitsPerSecond(long iBitsPerSecond)
		{
			var result = new CBitrate()
							{
								Value = iBitsPerSecond
							};

			return result;
		}

		#endregion общие статические методы и свойства

		#region конструкторы

		/// <summary>
		///   Конструктор класса.
		/// </summary>
		/// <remarks>
		///   <para>Базовое значение битрейта хранится в битах.</para>
		/// </remarks>
		/// <param name="iValue">
		///   <para>Значение битрейта.</para>
		///   <para />
		/// </param>
		/// <param name="iValueType">
		///   <para>Тип задаваемого значения.</para>
		///   <para />
		/// </param>
		/// <param name="iValueScale">
		///   <para>Масштаб задаваемого значения.</para>
		///   <para />
		/// </param>
		/// <param name="iScaleType">
		///   <para>Тип порядка масштаба задаваемого значения.</para>
		///   <para />
		/// </param>
		public CBitrate(long iValue, BitrateValueTypesEnum iValueType, BitrateValueScalesEnum iValueScale, BitrateScaleTypesEnum iScaleType)
		{
			//проверяем типом значения
			long? valueType = null;
			// Each switch throws on an unrecognised enum value, so the nullable factors below
			// always have values when the multiplication runs.
			switch (iValueType)
			{
				case BitrateValueTypesEnum.Bits:
					valueType = 1;
					break;

				case BitrateValueTypesEnum.Bytes:
					valueType = 8;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateValueTypesEnum.", "iValueType", iValueType);
					break;
			}

			//проверяем масштабом значением
			long? valueScale = null;
			switch (iValueScale)
			{
				case BitrateValueScalesEnum.Giga:
					valueScale = 3;
					break;

				case BitrateValueScalesEnum.Kilo:
					valueScale = 1;
					break;

				case BitrateValueScalesEnum.Mega:
					valueScale = 2;
					break;

				case BitrateValueScalesEnum.Peta:
					valueScale = 5;
					break;

				case BitrateValueScalesEnum.Tera:
					valueScale = 4;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateValueScalesEnum.", "iValueScale", iValueScale);
					break;
			}

			//проверяем типом порядка
			long? scaleType = null;
			switch (iScaleType)
			{
				case BitrateScaleTypesEnum.PowerOf1000:
					scaleType = 1000;
					break;

				case BitrateScaleTypesEnum.PowerOf1024:
					scaleType = 1024;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateScaleTypesEnum.", "iScaleType", iScaleType);
					break;
			}

			// The stored value is always in bits. Example: 5 Mega Bytes with PowerOf1024 gives 5 *
			// 8 * 1024^2 = 41943040 bits. Kilo is the smallest scale (power 1), so whole units
			// below a kilo cannot be passed here; use FromBitsPerSecond or FromBytesPerSecond for
			// them. Math.Pow returns a double that is cast back to long; 1024^5 is still exact in
			// a double.
			mlngValue = iValue*valueType.Value*(long) Math.Pow(scaleType.Value, valueScale.Value);
		}

		#endregion конструкторы

		#region методы сортировки значений

		/// <summary>
		/// Сравнение двух экземпляров
		/// </summary>
		/// <param name="iOther">
		/// Объект должный сравниваться с текущим
		/// </param>
		/// <returns>
		/// Возвращает результат сравнения: &lt; 0 - текущий объект должен идти перед iOther, = 0 - объекты равны, &gt; 0 -iOther должен идти перед текущим объектом
		/// </returns>
		public int CompareTo(CBitrate iOther)
		{
			var result = 0;

			// Ordering is by the stored bit count only, independently of the units used to build
			// the value.
			result = mlngValue.CompareTo(iOther.Value);

			return result;
		}

		#endregion методы сортировки значений

		#region методы сравнения

		/// <summary>
		/// Проверка двух объектов на равенство
		/// </summary>
		/// <param name="iOther">
		/// Второй объект
		/// </param>
		/// <returns>
		/// Признак равенства объектов
		/// </returns>
		public bool Equals(CBitrate iOther)
		{
			var result = false;

			result = mlngValue.Equals(iOther.Value);

			return result;
		}

		/// <summary>
		/// Проверка двух объектов на равенство
		/// </summary>
		/// <param name="iOther">
		/// Второй объект
		/// </param>
		/// <returns>
		/// Признак равенства объектов
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
		public override bool Equals(object iOther)
		{
			var result = false;

			// The "is" test already rejects null and any boxed type other than CBitrate.
			if ((iOther != null) && (iOther is CBitrate))
			{
				var other = (CBitrate) iOther;
				result = Equals(other);
			}

			return result;
		}

		#endregion методы сравнения

		#region HashCode

		/// <summary>
		/// Реализация получения хэш кода
		/// </summary>
		/// <returns>
		/// Хэш код
		/// </returns>
		public override int GetHashCode()
		{
			return mlngValue.GetHashCode();
		}

		#endregion HashCode

		#region конвертация значения

		/// <summary>
		///   Метод возращает значение битрейта в заданных выходных единицах.
		/// </summary>
		/// <param name="iValueType">
		///   <para>Тип возвращаемого значения.</para>
		///   <para />
		/// </param>
		/// <param name="iValueScale">
		///   <para>Масштаб возвращаемого значения.</para>
		///   <para />
		/// </param>
		/// <param name="iScaleType">
		///   <para>Тип порядка масштаба возвращаемого значения.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Значение битрейта в заданных выходных единицах.</para>
		///   <para />
		/// </returns>
		public long ValueGet(BitrateValueTypesEnum iValueType, BitrateValueScalesEnum iValueScale, BitrateScaleTypesEnum iScaleType)
		{
			//проверяем типом значения
			long? valueType = null;
			switch (iValueType)
			{
				case BitrateValueTypesEnum.Bits:
					valueType = 1;
					break;

				case BitrateValueTypesEnum.Bytes:
					valueType = 8;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateValueTypesEnum.", "iValueType", iValueType);
					break;
			}

			//проверяем масштабом значением
			long? valueScale = null;
			switch (iValueScale)
			{
				case BitrateValueScalesEnum.Giga:
					valueScale = 3;
					break;

				case BitrateValueScalesEnum.Kilo:
					valueScale = 1;
					break;

				case BitrateValueScalesEnum.Mega:
					valueScale = 2;
					break;

				case BitrateValueScalesEnum.Peta:
					valueScale = 5;
					break;

				case BitrateValueScalesEnum.Tera:
					valueScale = 4;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateValueScalesEnum.", "iValueScale", iValueScale);
					break;
			}

			//проверяем типом порядка
			long? scaleType = null;
			switch (iScaleType)
			{
				case BitrateScaleTypesEnum.PowerOf1000:
					scaleType = 1000;
					break;

				case BitrateScaleTypesEnum.PowerOf1024:
					scaleType = 1024;
					break;

				default:
					CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора BitrateScaleTypesEnum.", "iScaleType", iScaleType);
					break;
			}

			// Integer division truncates: 41943041 bits read back as Mega Bytes with PowerOf1024
			// give 5, and any value below one unit reads as 0.
			var result = mlngValue/valueType.Value/(long) Math.Pow(scaleType.Value, valueScale.Value);

			return result;
		}

		#region перегруженные операторы

		/// <summary>
		///   Оператор сложения битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первое слогаемое.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второе слогаемое.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат сложения.</para>
		///   <para />
		/// </returns>
		public static CBitrate operator +(CBitrate iX, CBitrate iY)
		{
			// Sum and difference are computed in bits with no overflow check in this code.
			var result = FromBitsPerSecond(iX.mlngValue + iY.mlngValue);

			return result;
		}

		/// <summary>
		///   Оператор вычитания битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Уменьшаемое.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Вычитаемое.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат вычитания.</para>
		///   <para />
		/// </returns>
		public static CBitrate operator -(CBitrate iX, CBitrate iY)
		{
			var result = FromBitsPerSecond(iX.mlngValue - iY.mlngValue);

			return result;
		}

		/// <summary>
		///   Оператор проверки на битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на больше чем.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на больше чем.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator >(CBitrate iX, CBitrate iY)
		{
			var result = false;

			// CBitrate is a struct, so the null branches of CComparer.Compare are never taken and
			// the result is CompareTo on the bit values.
			if (CComparer.Compare(iX, iY) > 0)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		///   Оператор проверки на битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на больше или равно чем.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на больше или равно чем.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator >=(CBitrate iX, CBitrate iY)
		{
			var result = false;

			if (CComparer.Compare(iX, iY) >= 0)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		///   Оператор проверки на битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на меньше чем.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на меньше чем.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator <(CBitrate iX, CBitrate iY)
		{
			var result = false;

			if (CComparer.Compare(iX, iY) < 0)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		///   Оператор проверки на битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на меньше или равно чем.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на меньше или равно чем.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator <=(CBitrate iX, CBitrate iY)
		{
			var result = false;

			if (CComparer.Compare(iX, iY) <= 0)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		///   Оператор проверки на равенства битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на равенство.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на равенство.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator ==(CBitrate iX, CBitrate iY)
		{
			// Resolves to the generic IEquatable overload, which ends in Equals(CBitrate) on the
			// bit values.
			var result =CComparer.Equals(iX, iY);

			return result;
		}

		/// <summary>
		///   Оператор проверки на неравенство битрейтов.
		/// </summary>
		/// <param name="iX">
		///   <para>Первый операнд проверки на неравенство.</para>
		///   <para />
		/// </param>
		/// <param name="iY">
		///   <para>Второй операнд проверки на неравенство.</para>
		///   <para />
		/// </param>
		/// <returns>
		///   <para>Результат проверки.</para>
		///   <para />
		/// </returns>
		public static bool operator !=(CBitrate iX, CBitrate iY)
		{
			var result = !(iX == iY);

			return result;
		}

		#endregion перегруженные операторы

		#endregion конвертация значения

		#endregion public functions

		#region public data access methods

		/// <summary>
		///   Свойство возвращает скорость передачи данных в БАЙТ в секунду.
		/// </summary>
		/// <value>
		///   <para>Скорость передачи данных в БАЙТ в секунду.</para>
		///   <para />
		/// </value>
		public long BytesPerSecond
		{
			get
			{
				// Truncates toward zero: 15 bits per second report 1 byte per second.
				var result = mlngValue/Convert.ToInt64(8);

				return result;
			}
		}

		/// <summary>
		///   Свойство возвращает скорость передачи данных в БИТ в секунду.
		/// </summary>
		/// <value>
		///   <para>Скорость передачи данных в БИТ в секунду.</para>
		///   <para />
		/// </value>
		public long BitsPerSecond
		{
			get
			{
				var result = mlngValue;

				return result;
			}
		}

		#endregion public data access methods

		#region internal data access methods

		/// <summary>
		///   Свойство устанавливает и возращает значение битрейта.
		/// </summary>
		/// <remarks>
		///   <para>Базовое значение битрейта ссохраняется в бит.</para>
		/// </remarks>
		/// <value>
		///   <para>Значение битрейта.</para>
		///   <para />
		/// </value>
		internal long Value
		{
			set
			{
				// The only writer of the stored value after construction; it is internal, so
				// outside the assembly the value cannot change once created.
				mlngValue = value;
			}

			get
			{
				var result = mlngValue;

				return result;
			}
		}

		#endregion internal data access methods
	}

	#endregion СBitrate
}
