using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GalroRio;


namespace AIPortableService2
{
	/// <summary>
	/// Класс данных, обеспечивающий сравнение и сортировку любых объектов.
	/// </summary>
	public static class CComparer
	{
		#region work with equality comparison

		#region lists

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iListX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iListY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		public static bool Equals<T>(List<T> iListX, List<T> iListY) where T:IEquatable<T>
		{
			var result = false;

			if (iListX != null)
			{
				if (iListY != null)
				{
					// Lists of different lengths are unequal without looking at elements; elements
					// are compared pairwise in index order, stopping at the first mismatch.
					result = (iListX.Count == iListY.Count);

					if (result)
					{
						for (var i = 0; i < iListX.Count; i++)
						{
							result = Equals(iListX[i], iListY[i]);

							if (result == false)
							{
								break;
							}
						}
					}
				}
			}
			else if (iListY == null)
			{
				// Two null lists count as equal; one null and one non-null list are unequal.
				result = true;
			}

			return result;
		}

		#endregion lists

		#region dictionaries

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <typeparam name="T1">
		/// <br>Тип ключей сравниваемых словарей.</br>
		/// <br></br>
		/// </typeparam>
		/// <typeparam name="T2">
		/// <br>Тип значений сравниваемых словарей.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iDicX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iDicY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		public static bool Equals<T1, T2>(Dictionary<T1, T2> iDicX, Dictionary<T1, T2> iDicY) where T1:IEquatable<T1> where T2:IEquatable<T2>
		{
			var result = false;

			if (iDicX != null)
			{
				if (iDicY == null)
				{
					result = false;
					
				}
				else if (iDicX == iDicY)
				{
					result = true;
				}
				else
				{
					result = (iDicX.Count == iDicY.Count);

					if (result)
					{
						// Each key of the first dictionary is looked up in the second one and
						// the values stored under it are compared.
						foreach (var pair in iDicX)
						{
							T2 valueY;
							result = iDicY.TryGetValue(pair.Key, out valueY) && Equals<T2>(pair.Value, valueY);

							if (result == false)
							{
								break;
							}
						}
					}
				}
			}
			else if (iDicY == null)
			{
				result = true;
			}
			else
			{
				result = false;
			}

			return result;
		}

		#endregion dictionaries

		#region value types

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <param name="iValueX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iValueY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
		public static bool Equals(object iValueX, object iValueY)
		{
			var result = false;

			if (iValueX != null)
			{
				if (iValueY != null)
				{
					// Uses the virtual Equals of the first argument, so for value types this boxes
					// both arguments.
					result = iValueX.Equals(iValueY);
				}
			}
			else if (iValueY == null)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iValueX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iValueY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
		public static bool Equals<T>(T iValueX, T iValueY) where T:IEquatable<T>
		{
			var result = false;

			if (iValueX != null)
			{
				if (iValueY != null)
				{
					// For value types T the null checks are always true and this is a plain
					// IEquatable comparison.
					result = iValueX.Equals(iValueY);
				}
			}
			else if (iValueY == null)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iValueX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iValueY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iEqualityComparisonMethod">
		/// <br>Ссылка на метод сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		public static bool Equals<T>(T iValueX, T iValueY, Func<T, T, bool> iEqualityComparisonMethod)
		{
			var result = false;

			if (iValueX != null)
			{
				if (iValueY != null)
				{
					// The supplied delegate is called only when both values are non-null; nulls
					// are handled here.
					result = iEqualityComparisonMethod(iValueX, iValueY);
				}
			}
			else if (iValueY == null)
			{
				result = true;
			}

			return result;
		}

		#endregion value types

		#region serializable data section

		/// <summary>
		/// Метод проверяет равенство двух указанных объектов.
		/// </summary>
		/// <param name="iArrayX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArrayY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак того, что объекты равны.</br>
		/// <br></br>
		/// </returns>
		public static bool Equals(byte[] iArrayX, byte[] iArrayY)
		{
			// Equal means same length and same bytes; two null arrays also give 0 through
			// InternalCompare.
			var result = (Compare(iArrayX, iArrayY) == 0);

			return result;
		}

		#endregion serializable data section

		#endregion work with equality comparison

		#region work with arithmetic comparison

		#region nullable structs

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T? iX, T? iY) where T:struct, IComparable<T>
		{
			var result = Compare(iX, iY, true);

			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iNullsLast">
		/// <br>Признак того, что null - в конце.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T? iX, T? iY, bool iNullsLast) where T:struct, IComparable<T>
		{
			var result = 0;

			// With iNullsLast true, a null placed against a value sorts after it (returns 1); with
			// false it sorts before it.
			if (iX.HasValue == false)
			{
				if (iY.HasValue)
				{
					if (iNullsLast)
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
				}
			}
			else if (iY.HasValue)
			{
				// Both values present: the result is the type's own CompareTo.
				result = iX.Value.CompareTo(iY.Value);
			}
			else
			{
				if (iNullsLast)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}

			return result;
		}

		#endregion nullable structs

		#region nullable classes

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// Объект для сравнения.
		/// </param>
		/// <param name="iY">
		/// Объект для сравнения.
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T iX, T iY) where T: IComparable<T>
		{
			var result = Compare(iX, iY, true);

			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// Объект для сравнения.
		/// </param>
		/// <param name="iY">
		/// Объект для сравнения.
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T iX, T iY, bool iNullsLast) where T: IComparable<T>
		{
			var result = 0;

			// For a value type T this comparison with null is always false, so the call falls
			// through to CompareTo.
			if (iX == null)
			{
				if (iY != null)
				{
					if (iNullsLast)
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
				}
			}
			else if (iY != null)
			{
				result = iX.CompareTo(iY);
			}
			else
			{
				if (iNullsLast)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}

			return result;
		}

		#endregion nullable classes

		#region classes

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iComparisonMethod">
		/// <br>Ссылка на метод сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T iX, T iY, Func<T, T, int> iComparisonMethod)
		{
			var result = InternalCompare(iX, iY, true, iComparisonMethod);

			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iNullsLast">
		/// <br>Признак того, что null - в конце.</br>
		/// <br></br>
		/// </param>
		/// <param name="iComparisonMethod">
		/// <br>Ссылка на метод сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare<T>(T iX, T iY, bool iNullsLast, Func<T, T, int> iComparisonMethod)
		{
			var result = InternalCompare(iX, iY, iNullsLast, iComparisonMethod);

			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип сравниваемых значений.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iNullsLast">
		/// <br>Признак того, что null - в конце.</br>
		/// <br></br>
		/// </param>
		/// <param name="iComparisonMethod">
		/// <br>Ссылка на метод сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		private static int InternalCompare<T>(T iX, T iY, bool iNullsLast, Func<T, T, int> iComparisonMethod)
		{
			var result = 0;

			if (iX == null)
			{
				if (iY != null)
				{
					if (iNullsLast)
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
				}
			}
			else if (iY != null)
			{
				// The comparison delegate receives only non-null arguments.
				result = iComparisonMethod(iX, iY);
			}
			else
			{
				if (iNullsLast)
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}

			return result;
		}

		#endregion classes

		#region serializable data section

		/// <summary>
		/// Метод сравнения двух указанных объектов.
		/// </summary>
		/// <param name="iArrayX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArrayY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare(byte[] iArrayX, byte[] iArrayY)
		{
			var result = InternalCompare(iArrayX, iArrayY, true, (iX, iY) =>
				{
					var compareResult = 0;

					// The same reference, including the same array passed twice, compares equal
					// without reading its contents.
					if (iX == iY)
					{
						compareResult = 0;
					}
					else
					{
						// Shorter arrays order first regardless of content; only arrays of equal
						// length are compared byte by byte.
						compareResult = iX.Length.CompareTo(iY.Length);

						if (compareResult == 0)
						{
							compareResult = ArrayDataCompare(iX, 0, iY, 0, iX.Length);
						}
					}

					return compareResult;
				});

			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных массивов.
		/// </summary>
		/// <param name="iArrayX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iOffsetX">
		/// <br>Смещение для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArrayY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iOffsetY">
		/// <br>Смещение для одного сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iLength">
		/// <br>Число элементов для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		private static int ArrayDataCompare(byte[] iArrayX, int iOffsetX, byte[] iArrayY, int iOffsetY, int iLength)
		{
			var result = 0;

			//выполняем проверку на наличие достаточного числа элементов в указанных массивах
			if (iArrayX.Length < iOffsetX + iLength)
			{
				var exception = CExceptionService.SystemExceptionCreate("Массив iArrayX содержит недостаточно данных.");
				exception.ParameterAdd("iOffsetX", iOffsetX);
				exception.ParameterAdd("iLength", iLength);
				exception.ParameterAdd("iArrayX", iArrayX);

				throw exception;
			}
			if (iArrayY.Length < iOffsetY + iLength)
			{
				var exception = CExceptionService.SystemExceptionCreate("Массив iArrayY содержит недостаточно данных.");
				exception.ParameterAdd("iOffsetY", iOffsetY);
				exception.ParameterAdd("iLength", iLength);
				exception.ParameterAdd("iArrayY", iArrayY);

				throw exception;
			}

			//выполняем проверку с учётом смещений и длины массивов
			for (var i = 0; i < iLength; i++)
			{
				// Bytes compare as unsigned values 0 to 255; the first differing byte decides the
				// result.
				result = iArrayX[iOffsetX + i].CompareTo(iArrayY[iOffsetY + i]);

				if (result != 0)
				{
					break;
				}
			}

			// A zero iLength leaves the result at 0, so empty ranges are equal.
			return result;
		}

		/// <summary>
		/// Метод сравнения двух указанных массивов.
		/// </summary>
		/// <param name="iArrayX">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iOffsetX">
		/// <br>Смещение для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArrayY">
		/// <br>Объект для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iOffsetY">
		/// <br>Смещение для одного сравнения.</br>
		/// <br></br>
		/// </param>
		/// <param name="iLength">
		/// <br>Число элементов для сравнения.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Код, полученный в результате сравнения объектов.</br>
		/// <br></br>
		/// </returns>
		public static int Compare(byte[] iArrayX, int iOffsetX, byte[] iArrayY, int iOffsetY, int iLength)
		{
			// Offsets and length are captured by the lambda; null arrays are ordered by
			// InternalCompare and never reach ArrayDataCompare.
			var result = InternalCompare(iArrayX, iArrayY, true, (iX, iY) => ArrayDataCompare(iX, iOffsetX, iY, iOffsetY, iLength));

			return result;
		}

		#endregion serializable data section

		#endregion work with arithmetic comparison
	}
}
