/*
 * Converts epoch milliseconds into UTC DateTime values, converts text into typed values, and
 * checks whether an object fits a requested type. Every method uses the same frame: it records its
 * arguments as name/value pairs, calls CExceptionService.BeforeBodyProcess, runs its body inside
 * try, stores any caught exception and passes it to CExceptionService.AfterBodyProcess before
 * returning. The StringValueConvert overloads first build a boxed value with
 * InternalStringValueConvert and then pass it to ValueConvert. ValueConvert validates that value
 * with InternalDataTypeCheck before casting it to T. The only shared state is the cached generic
 * Enum.TryParse method, guarded by a lock object that the static constructor creates.
 */
using System;
using System.Globalization;
using System.Reflection;
using GalroRio;
namespace AIPortableService2
{
	/// <summary>
	/// Holds no per-call state; the cached reflection method and its lock are the only static
	/// fields.
	/// </summary>
	public static class CConverter
	{
		#region Константы
		/// <summary>
		/// Общий формат даты и времени.
		/// </summary>
		public const string FORMAT_DATETIME_COMMON = "yyyy_MM_dd__HH_mm_ss";
		/// <summary>
		/// Общий формат интервала времени.
		/// </summary>
		public const string FORMAT_TIMESPAN_COMMON = @"hh\_mm\_ss";
		/// <summary>
		/// Точный формат даты и времени.
		/// </summary>
		public const string FORMAT_DATETIME_PRECISE = "yyyy_MM_dd__HH_mm_ss_ffffff";
		/// <summary>
		/// Точный формат интервала времени.
		/// </summary>
		public const string FORMAT_TIMESPAN_PRECISE = @"hh\_mm\_ss\_ffffff";
		#endregion

		#region Поля приватные статические

		/// <summary>
		/// Метод TryParse нумератора.
		/// </summary>
		private static MethodInfo mclsEnumTryParse;

		#endregion

		#region Поля приватные статические

		/// <summary>
		/// Объект для синхронизации потоков при поиске метода TryParse нумератора.
		/// </summary>
		private static Object mclsLock;

		#endregion

		#region Конструкторы

		/// <summary>
		/// Creates the lock used by the enum name lookup. The runtime runs this constructor before
		/// any static member is used, so the lock exists before the first lookup needs it.
		/// </summary>
		static CConverter()
		{
			// clsThis is null in every method of this class, because there is no instance to
			// report.
			IExceptionHandle clsThis = null;
			// The constructor has no arguments, so there is no name/value array to pass.
			Object[,] aobjParameters = null;
			Type clsType = typeof(CConverter);
			String strMethodName = "CConverter()";
			Exception clsException = null;
			CException clsExceptionFilter = null;
			CException clsWrapedException = null;
			try
			{
				// The wrapped-exception slot is passed by ref, so BeforeBodyProcess can set it
				// before the body runs.
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.Constructor,
					clsThis, clsType, strMethodName, ref clsWrapedException );
				mclsLock = new object();
			}
			catch( Exception clsCatchedException )
			{
				// The exception is not rethrown here. It is kept so that AfterBodyProcess receives
				// it.
				clsException = clsCatchedException;
			}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.Constructor, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
		}

		#endregion

		#region Методы public static

		/// <summary>
		/// Функция преобразует стандартное эпох-время в удобное для пользователя в c# формате DateTime.
		/// </summary>
		/// <param name="iEpochTime">эпох-время в формате целого числа.</param>
		/// <returns></returns>
		public static DateTime EpochTimeConvert( long iEpochTime )
		{
			// The argument is milliseconds, not seconds, counted from the 1970 UTC origin, and the
			// result has Kind Utc. For example, 86400000 gives the origin plus one day, 1500 gives
			// 00:00:01.500, and negative values fall before the origin.
			IExceptionHandle clsThis = null;
			// These name/value pairs go to AfterBodyProcess together with any exception, so the
			// failing input travels with the error.
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iEpochTime", (Object)iEpochTime }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "EpochTimeConvert(System.Int64)";
			// This starts as DateTime.MinValue. If AddMilliseconds fails and AfterBodyProcess
			// returns normally, MinValue is what the caller receives.
			DateTime dtComponentPropertyValue = new DateTime();
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// AddMilliseconds throws ArgumentOutOfRangeException when the sum leaves the
				// DateTime range, for example with long.MaxValue. The exception is then captured
				// in clsException.
				dtComponentPropertyValue
					= new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ).AddMilliseconds( iEpochTime );
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return dtComponentPropertyValue;
		}

		/// <summary>
		/// Функция преобразует нулевое или стандартное эпох-время в удобное для пользователя в c# формате DateTime,
		/// также в нулевом формате.
		/// </summary>
		/// <param name="iEpochTime">
		/// Нулевое эпох-время в формате Nullable целого числа.
		/// </param>
		/// <returns></returns>
		public static DateTime? EpochTimeConvert( long? iEpochTime )
		{
			// A null argument yields null without any arithmetic. Any other value is converted
			// exactly as in the non-nullable overload.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iEpochTime", (Object)iEpochTime }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "EpochTimeConvert(System.Nullable<System.Int64>)";
			// Null is the result both for null input and for a failure that AfterBodyProcess lets
			// pass.
			DateTime? dtComponentPropertyValue = null;
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// Casting a null long? to Int64 would throw InvalidOperationException, so the
				// value is tested first.
				if( iEpochTime != null )
				{
					dtComponentPropertyValue
						= new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ).AddMilliseconds( (Int64)iEpochTime );
				}
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return dtComponentPropertyValue;
		}

		/// <summary>
		/// Метод преобразует строковое значение iStringValue к типу T,
		/// используя форматирование для текущей культуры.
		/// </summary>
		/// <typeparam name="T">
		/// Тип для приведения значения атрибута.
		/// </typeparam>
		/// <param name="iStringValue">
		/// Атрибут.
		/// </param>
		/// <returns>
		/// Значение атрибута, преоброзованное к запрашиваемому типу.
		/// </returns>
		public static T StringValueConvert<T>( String iStringValue )
		{
			// Uses the calling thread's current culture. Only the Double branch of
			// InternalStringValueConvert reads the provider, so for example "1,5" becomes 1.5 only
			// under a culture whose decimal separator is a comma.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iStringValue", iStringValue }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "StringValueConvert(System.String)";
			T tResult = default(T);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// Conversion happens in two steps: the text is first parsed into a boxed object,
				// then ValueConvert checks and casts it. An enum given as digits arrives here as a
				// boxed Int32, and Enum.IsDefined validates it only in this second step.
				tResult = ValueConvert<T>( InternalStringValueConvert( typeof(T), iStringValue,
					CultureInfo.CurrentCulture ) );
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return tResult;
		}

		/// <summary>
		/// Метод преобразует строковое значение iStringValue к типу T,
		/// используя указанный объект форматирования.
		/// </summary>
		/// <typeparam name="T">
		/// Тип для приведения значения атрибута.
		/// </typeparam>
		/// <param name="iStringValue">
		/// Атрибут.
		/// </param>
		/// <param name="iFormatProvider">
		/// Объект форматирования.
		/// </param>
		/// <returns>
		/// Значение атрибута, преоброзованное к запрашиваемому типу.
		/// </returns>
		public static T StringValueConvert<T>( String iStringValue, IFormatProvider iFormatProvider )
		{
			// Same as the overload above, but with the caller's provider. That provider reaches
			// only Double.Parse; date text is always read with the invariant culture.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iStringValue", iStringValue },
				{ "iFormatProvider", iFormatProvider }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "StringValueConvert(System.String, System.IFormatProvider)";
			T tResult = default(T);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				tResult = ValueConvert<T>( InternalStringValueConvert( typeof(T), iStringValue, iFormatProvider ) );
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return tResult;
		}

		/// <summary>
		/// Метод преобразует строковое значение iStringValue к типу, определяемому параметром iRequestedType,
		/// используя указанный объект форматирования.
		/// </summary>
		/// <param name="iRequestedType">
		/// Тип для приведения значения атрибута.
		/// </param>
		/// <param name="iStringValue">
		/// Атрибут.
		/// </param>
		/// <param name="iFormatProvider">
		/// Объект форматирования.
		/// </param>
		/// <returns>
		/// Значение атрибута, преоброзованное к запрашиваемому типу.
		/// </returns>
		private static object InternalStringValueConvert( Type iRequestedType, String iStringValue,
			IFormatProvider iFormatProvider )
		{
			// Chooses a parser by requested type and returns the parsed value boxed, or null.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iRequestedType", iRequestedType },
				{ "iStringValue", iStringValue },
				{ "iFormatProvider", iFormatProvider }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "InternalStringValueConvert(System.Type, System.String, " +
				"System.IFormatProvider)";
			// Stays null for null text, and for empty text requested as a Nullable type.
			// ValueConvert then turns that null into a null T.
			Object tResult = (null);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// Null text yields null for every requested type. For a non-nullable value type,
				// that null is later rejected by InternalDataTypeCheck.
				if( iStringValue != null )
				{
					// For a Nullable type, empty text means no value; other text is parsed as the
					// underlying type. For example, "0x10" requested as int? recurses with Int32
					// and gives a boxed 16.
					if( IsNullableType( iRequestedType ) )
					{
						if( iStringValue.Length > 0 )
						{
							tResult = InternalStringValueConvert( Nullable.GetUnderlyingType( iRequestedType ),
								iStringValue, iFormatProvider );
						}
					}
					else if( iRequestedType.IsEnum )
					{
						int iIntEnumValue;
						// Digits are tried first, so "2" yields a boxed Int32 2 rather than a
						// value of the enum type. Whether 2 names a member is checked later by
						// ValueConvert.
						if( int.TryParse( iStringValue, out iIntEnumValue ) )
						{
							tResult = iIntEnumValue;
						}
						else
						{
							// Double-checked locking. The outer test skips the lock once the
							// method is cached. The inner test stops a second thread that waited
							// on the lock from scanning again.
							if( mclsEnumTryParse == null )
							{
								lock( mclsLock )
								{
									if( mclsEnumTryParse == null )
									{
										// Enum declares several TryParse overloads. The match
										// requires three parameters: String, Boolean and an out
										// parameter, which is the generic TryParse<TEnum>(value,
										// ignoreCase, out result).
										foreach( MethodInfo clsMethodInfo in typeof(Enum).GetMethods() )
										{
											if( clsMethodInfo.Name == "TryParse" )
											{
												ParameterInfo[] aclsParameters = clsMethodInfo.GetParameters();
												if( ( aclsParameters.Length == 3 ) &&
													( aclsParameters[ 0 ].ParameterType == typeof(String) ) &&
													( aclsParameters[ 1 ].ParameterType == typeof(bool) ) &&
													( aclsParameters[ 2 ].IsOut ) )
												{
													mclsEnumTryParse = clsMethodInfo;
													break;
												}
											}
										}
									}
								}
								// This runs outside the lock, so the lock is not held while the
								// failure is raised.
								if( mclsEnumTryParse == null )
								{
									CExceptionService.SystemExceptionThrow( "Не найден метод для поиска элемента " +
										"нумератора по строке." );
								}
							}

							// Closing the generic method over the requested enum makes TryParse
							// produce a value of exactly that enum type, which later passes the
							// exact-type check in InternalDataTypeCheck.
							MethodInfo clsMethod = mclsEnumTryParse.MakeGenericMethod( new Type[] { iRequestedType } );
							// The middle value true makes name matching case-insensitive, so "red"
							// matches a member named Red. The null third slot is a placeholder
							// that Invoke overwrites with the out value.
							object[] aobjParams = new object[] { iStringValue, true, null };
							bool bTryParseResult = (bool)clsMethod.Invoke( null, aobjParams );
							// The out value is read back from the array, because Invoke returns
							// only the Boolean. On failure the array slot holds the enum's default
							// value, and the throw that follows reports it.
							tResult = aobjParams[ 2 ];
							if( !bTryParseResult )
							{
								CExceptionService.SystemExceptionThrow( "Указанное значение не распознано как имя " +
									"одного из элементов указанного нумератора.", "clsMethodInfo", clsMethod,
									"aobjParameters", aobjParams );
							}
						}
					}
						// Приведение значения в строковое.
					else if( iRequestedType == typeof(String) )
					{
						tResult = iStringValue;
					}
						// Приведение значения в действительное число.
					else if( iRequestedType == typeof(Double) )
					{
						// This is the only branch that uses iFormatProvider, for both the decimal
						// separator and the group separator.
						tResult = Double.Parse( iStringValue, iFormatProvider );
					}
						// Приведение значения в уникальный идентификатор.
					else if( iRequestedType == typeof(Guid) )
					{
						// Guid.Parse ignores the provider and throws FormatException on malformed
						// text.
						tResult = Guid.Parse( iStringValue );
					}
						// Приведение значения в логическое.
					else if( iRequestedType == typeof(Boolean) )
					{
						Boolean bBoolValue;
						// "true" and "FALSE" are accepted in any letter case. Other text must be
						// an integer: "0" gives false, and any nonzero value, such as "-3", gives
						// true. "yes" fails both attempts.
						if( !Boolean.TryParse( iStringValue, out bBoolValue ) )
						{
							int iIntValue;
							if( !int.TryParse( iStringValue, out iIntValue ) )
							{
								CExceptionService.SystemExceptionThrow( "Указанное значение не удалось привести " +
									"к типу Boolean." );
							}
							bBoolValue = Convert.ToBoolean( iIntValue );
						}
						tResult = bBoolValue;
					}
						// Приведение значения в интервал времени.
					else if( iRequestedType == typeof(TimeSpan) )
					{
						TimeSpan clsTimeSpanValue;
						// No provider is passed here, so the current culture applies. "01:30:00"
						// gives 1 hour 30 minutes, while a lone "2" gives two days.
						if( !TimeSpan.TryParse( iStringValue, out clsTimeSpanValue ) )
						{
							CExceptionService.SystemExceptionThrow( "Указанное значение не удалось привести к типу " +
								"TimeSpan." );
						}
						tResult = clsTimeSpanValue;
					}
						// Приведение значения в дату/время.
					else if( iRequestedType == typeof(DateTime) )
					{
						DateTime clsDateTimeValue;
						// Dates always use the invariant culture, whatever provider the caller
						// passes. AssumeUniversal reads text without an offset as UTC.
						// AdjustToUniversal shifts text with an offset to UTC, so "10:00+03:00"
						// gives 07:00 UTC on the current date.
						CultureInfo clsСulture = CultureInfo.InvariantCulture;
						if( !DateTime.TryParse( iStringValue, clsСulture,
							DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out clsDateTimeValue ) )
						{
							CExceptionService.SystemExceptionThrow( "Указанное значение не удалось привести к типу " +
								"DateTime." );
						}
						tResult = clsDateTimeValue;
					}
					else
					{
						// Приведение значения в целое число.
						int iBase;
						// The prefix test ignores case, so "0X" also selects base 16. Convert
						// accepts the prefix in base 16, so "0x1F" gives 31. A minus sign is
						// accepted only in base 10.
						if( iStringValue.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ) )
						{
							iBase = 16;
						}
						else
						{
							iBase = 10;
						}
						// Only UInt32, UInt16, UInt64, Int32 and Int64 are parsed here. Types such
						// as Byte, Int16, Single or Decimal go to the unsupported-type branch. In
						// base 16, signed types take the two's-complement value, so "0xFFFFFFFF"
						// as Int32 gives -1.
						if( iRequestedType == typeof(UInt32) )
						{
							tResult = Convert.ToUInt32( iStringValue, iBase );
						}
						else if( iRequestedType == typeof(UInt16) )
						{
							tResult = Convert.ToUInt16( iStringValue, iBase );
						}
						else if( iRequestedType == typeof(UInt64) )
						{
							tResult = Convert.ToUInt64( iStringValue, iBase );
						}
						else if( iRequestedType == typeof(Int32) )
						{
							tResult = Convert.ToInt32( iStringValue, iBase );
						}
						else if( iRequestedType == typeof(Int64) )
						{
							tResult = Convert.ToInt64( iStringValue, iBase );
						}
						else
						{
							CExceptionService.SystemExceptionThrow( "Указанный тип данных не поддерживается." );
						}
					}
				}
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return tResult;
		}

		/// <summary>
		/// Приведение значения iValue к типу T.
		/// </summary>
		/// <param name="iValue">
		/// Преобразуемое значение.
		/// </param>
		/// <typeparam name="T">
		/// Тип для приведения значения атрибута.
		/// </typeparam>
		public static T ValueConvert<T>( object iValue )
		{
			// Checks before casting, because the cast unboxes and needs a matching boxed type. For
			// example, ValueConvert<long> with a boxed Int32 5 is rejected by the check rather
			// than converted.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iValue", iValue }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "ValueConvert(System.Object)";
			T tResult = default(T);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// Both InternalDataTypeCheck and the cast below depend on this requested type.
				Type clsRequestedType = typeof(T);
				// Проверка соответствия типа значения запрашиваемому типу данных.
				InternalDataTypeCheck( clsRequestedType, iValue );
				// A null value skips this branch. For a Nullable T, or a reference T, casting null
				// gives a null result.
				if( (iValue != null) && InternalIsNullableType( clsRequestedType ) )
				{
					Type clsRequestedTypeUnderlined = Nullable.GetUnderlyingType( clsRequestedType );
					if( clsRequestedTypeUnderlined.IsEnum )
					{
						// A boxed Int32 from digit parsing is first turned into a value of the
						// underlying enum type, so the cast produces the enum, not the raw number.
						tResult = (T)Enum.ToObject( clsRequestedTypeUnderlined, iValue );
					}
					else
					{
						tResult = (T)iValue;
					}
				}
				else
				{
					// For a plain enum T, the boxed Int32 is unboxed directly into the enum.
					// InternalDataTypeCheck has already confirmed that the number is a defined
					// member.
					tResult = (T)iValue;
				}
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return tResult;
		}

		/// <summary>
		/// Проверка соответствия типа значения iValue типу, определяемому параметром iRequestedType.
		/// </summary>
		/// <param name="iRequestedType">
		/// Запрашиваемый тип данных.
		/// </param>
		/// <param name="iValue">
		/// Значение.
		/// </param>
		public static void DataTypeCheck( Type iRequestedType, object iValue )
		{
			// Public entry for the type check. It returns nothing, so a mismatch is reported only
			// through the exception passed to AfterBodyProcess.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iRequestedType", iRequestedType },
				{ "iValue", iValue }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "DataTypeCheck(System.Type, System.Object)";
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				// Проверка соответствия типа значения запрашиваемому типу данных.
				InternalDataTypeCheck( iRequestedType, iValue );
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
		}

		/// <summary>
		/// Определение, является ли значенеи указанного типа Nullable.
		/// </summary>
		/// <param name="iType">
		/// Тип данных для проверки.
		/// </param>
		/// <returns>
		/// Значение Истина, если является Nullable.
		/// </returns>
		public static bool IsNullableType( Type iType )
		{
			// Public entry for the Nullable test. If AfterBodyProcess returns after a failure, the
			// result stays false.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iType", iType }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "IsNullableType(System.Type)";
			Boolean bResult = (false);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				bResult = InternalIsNullableType( iType );
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PublicPrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return (bool)bResult;
		}

		#endregion

		#region Методы private static

		/// <summary>
		/// Проверка соответствия типа значения iValue типу, определяемому параметром iRequestedType.
		/// </summary>
		/// <param name="iRequestedType">
		/// Запрашиваемый тип данных.
		/// </param>
		/// <param name="iValue">
		/// Значение.
		/// </param>
		private static void InternalDataTypeCheck( Type iRequestedType, object iValue )
		{
			// Decides whether iValue can later be cast to iRequestedType by ValueConvert. Null,
			// Nullable and enum types each follow their own rule.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iRequestedType", iRequestedType },
				{ "iValue", iValue }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "InternalDataTypeCheck(System.Type, System.Object)";
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				if( iValue != null )
				{
					// Если тип полученного атрибута не совпадает с запрашиваемым типом.
					Type clsValueType = iValue.GetType();
					// An exact match or a derived class passes. A value whose type only implements
					// an interface iRequestedType fails, and no numeric widening is allowed: a
					// boxed Int32 for Int64 fails.
					if( (clsValueType != iRequestedType) && (!clsValueType.IsSubclassOf( iRequestedType )) )
					{
						// Если запрашиваемый тип является стандартным Nullable.
						if( InternalIsNullableType( iRequestedType ) )
						{
							// A Nullable type is checked against its underlying type, so a boxed
							// Int32 passes for int?.
							InternalDataTypeCheck( Nullable.GetUnderlyingType( iRequestedType ), iValue );
						}
							// Если запрашиваемый тип является нумератором.
						else if( iRequestedType.IsEnum )
						{
							// Only a boxed Int32 reaches the enum check. For an enum with members
							// A=0 and B=1, 1 passes and 2 fails. A boxed Int64 fails even when its
							// number is defined. A value already of the enum type matched the
							// exact-type test above and never gets here.
							if( clsValueType != typeof(Int32) )
							{
								CExceptionService.SystemExceptionThrow( "Указанное значение должно иметь тип System.Int32.",
									"Тип данных атрибута", clsValueType );
							}
							else
							{
								if( !Enum.IsDefined( iRequestedType, iValue ) )
								{
									CExceptionService.SystemExceptionThrow( "Значение атрибута не найдено среди значений " +
										"запрошенного нумератора.", "Тип данных атрибута", clsValueType );
								}
							}
						}
						else
						{
							CExceptionService.SystemExceptionThrow( "Тип значения атрибута не соответствует запрашиваемому " +
								"типу данных.", "Тип данных атрибута", clsValueType );
						}
					}
				}
					// Если тип полученного атрибута iValue равен null и запрашиваемый необнуляемый тип объекта,
					// вызвать исключение.
				else
				{
					// Null is allowed for reference types and Nullable types, and rejected for any
					// other value type such as Int32 or an enum.
					if( iRequestedType.IsValueType && (!InternalIsNullableType( iRequestedType )) )
					{
						CExceptionService.SystemExceptionThrow( "Полученное значение атрибута null не может быть " +
							"преведено к запрошенному типу данных." );
					}
				}
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
		}

		/// <summary>
		/// Определение, является ли значенеи указанного типа Nullable.
		/// </summary>
		/// <param name="iType">
		/// Тип данных для проверки.
		/// </param>
		/// <returns>
		/// Значение Истина, если является Nullable.
		/// </returns>
		private static bool InternalIsNullableType( Type iType )
		{
			// True only when the type is a generic type whose definition is Nullable<>. Reference
			// types and plain structs give false. A null iType throws NullReferenceException,
			// which is captured like any other failure.
			IExceptionHandle clsThis = null;
			Object[,] aobjParameters = new Object[ ,]
			{
				{ "iType", iType }
			};
			Type clsType = typeof(CConverter);
			String strMethodName = "InternalIsNullableType(System.Type)";
			Boolean bResult = (false);
			Exception clsException = null;
			CException clsWrapedException = null;
			CException clsExceptionFilter = null;
			try
			{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic,
					clsThis, clsType, strMethodName, ref clsWrapedException );

				if( (iType.IsGenericType) &&
					( iType.GetGenericTypeDefinition() == typeof(Nullable<>) ) )
				{
					bResult = true;
				}
			}
			catch( Exception clsCatchedException )
			{
				clsException = clsCatchedException;
			}

			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.PrivateStatic, clsThis, clsException,
				clsWrapedException, aobjParameters, clsExceptionFilter );
			return (bool)bResult;
		}

		#endregion
	}
}
