/*
 * Holds a four-part version of 16-bit numbers plus an optional package name, serializable through
 * DataContract. Parts can be set directly, or from a packed 64-bit value with Major in the top 16
 * bits down to Revision in the bottom. They can also come from dotted text, which is first packed
 * into that value and then unpacked. CombinedVersion packs the parts the same way, and CompareTo
 * orders by it before the package name; equality and the comparison operators go through
 * CComparer.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using GalroRio;


namespace AIPortableService2
{
	/// <summary>
	/// Представляет версию (основную, дополнительную, главного пакета и ...).
	/// </summary>
	[DataContract(IsReference = true)]
	public class SVersion : IEquatable<SVersion>, IComparable<SVersion>
	{
		#region Поля

		#region Аттрибутируемые поля

		[DataMember]
		public string PackageName;//Имя пакета. Необязательное и даже рекомендуемое поле.
		[DataMember]
		public ushort Major;
		[DataMember]
		public ushort Minor;
		[DataMember]
		public ushort Build;
		[DataMember]
		public ushort Revision;

		#endregion//Аттрибутируемые поля

		#endregion//Поля




		#region Конструкторы

		/// <summary>
		/// All parts start at 0 and PackageName at null.
		/// </summary>
		public SVersion()
		{
		}//SVersion()


		/// <summary>
		/// The parse result is ignored: text that fails leaves the parts at 0, and null or blank
		/// text is accepted as 0.0.0.0.
		/// </summary>
		public SVersion(string iVersion)
		{
			InternalTryParse(iVersion);
		}//SVersion()


		public SVersion(ulong iVersion)
		{
			InternalTryParse(iVersion);
		}//SVersion()


		/// <summary>
		/// A null part keeps its default of 0, e.g. (1, 2, null, null) gives 1.2.0.0.
		/// </summary>
		public SVersion(ushort? iMajor, ushort? iMinor, ushort? iBuild, ushort? iRevision)
		{
			if (iMajor != null)
			{
				this.Major = iMajor.Value;
			}
			if (iMinor != null)
			{
				this.Minor = iMinor.Value;
			}
			if (iBuild != null)
			{
				this.Build = iBuild.Value;
			}
			if (iRevision != null)
			{
				this.Revision = iRevision.Value;
			}
		}//SVersion()

		#endregion//Конструкторы




		#region Методы

		#region Парсинг

		/// <summary>
		/// Выполняет интерпретирование версии.
		/// </summary>
		/// <param name="iVersion"></param>
		/// <returns></returns>
		public bool TryParse(ulong iVersion)
		{
			return InternalTryParse(iVersion);
		}//TryParse()

		/// <summary>
		/// Each ushort cast keeps the low 16 bits of the shifted value, e.g. 0x0001000200030004
		/// unpacks to 1.2.3.4. Every ulong is valid, so this always returns true.
		/// </summary>
		private bool InternalTryParse(ulong iVersion)
		{
			this.Major = (ushort)(iVersion >> 48);
			this.Minor = (ushort)(iVersion >> 32);
			this.Build = (ushort)(iVersion >> 16);
			this.Revision = (ushort)(iVersion);

			return true;
		}//InternalTryParse()


		public bool TryParse(string iVersion)
		{
			return InternalTryParse(iVersion);
		}//TryParse()

		/// <summary>
		/// Null or blank text returns true without touching the fields. Otherwise anything from the
		/// first space on is dropped, the rest is split on dots, and the part at index i is shifted
		/// by 16 * (3 - i). So "1.2 beta" gives Major 1 and Minor 2 and, because unpacking
		/// overwrites all four parts, Build and Revision 0. Parts past the fourth are ignored. A
		/// part that is not a ushort, such as "x", "70000" or the empty part in "1..2", returns
		/// false and leaves the fields unchanged.
		/// </summary>
		private bool InternalTryParse(string iVersion)
		{
			bool blResult = true;

			if (!String.IsNullOrWhiteSpace(iVersion))
			{
				string strVersion = iVersion.Trim();
				if (strVersion.IndexOf(' ') > 0) //Удалить все посторонние символы. Метод Split() не работает с delimeters типа string.
				{
					strVersion = strVersion.Substring(0, strVersion.IndexOf(' '));
				}
				
				string[] straVersionDigits = strVersion.Split('.');
				ulong ulValue = 0;
				for (int intCounter = Math.Min(3, straVersionDigits.Length - 1); intCounter >= 0; intCounter--)
				{
					int intStep = 16 * (3 - intCounter);
					ushort uValue;
					if (ushort.TryParse(straVersionDigits[intCounter], out uValue) == true)
					{
						ulValue = ulValue + ((ulong)(uValue) << intStep);
					}
					else
					{
						blResult = false;
						break;
					}
				}

				if (blResult == true)
				{
					blResult = InternalTryParse(ulValue);
				}
			}

			return blResult;
		}//InternalTryParse()

		#endregion//Парсинг




		#region Реализация модели "Значение"


		/// <summary>
		/// With a non-blank PackageName the result reads like "Name (v.1.2.3.4)"; otherwise it is
		/// just the dotted parts.
		/// </summary>
		public override string ToString()
		{
			string strResult = null;
			strResult = this.Major.ToString() + "." + this.Minor.ToString() + "." + this.Build.ToString() + "." + this.Revision.ToString();
			if (!String.IsNullOrWhiteSpace(this.PackageName))
			{
				strResult = this.PackageName + " (v." + strResult + ")";
			}
			return strResult;
		}//ToString()

		/// <summary>
		/// Возвращает версию без примешивания имени.
		/// </summary>
		/// <returns></returns>
		public string ShortVersionStringViewGet()
		{
			return this.Major.ToString() + "." + this.Minor.ToString() + "." + this.Build.ToString() + "." + this.Revision.ToString();
		}//ShortVersionStringViewGet()


		/// <summary>
		/// Inverse of the ulong parse, so ordering by this value orders by Major, then Minor, Build
		/// and Revision.
		/// </summary>
		public ulong CombinedVersion
		{
			get
			{
				return ((ulong)this.Major << 48) | ((ulong)this.Minor << 32) | ((ulong)this.Build << 16) | (this.Revision);
			}
		}//CombinedVersion

	#endregion//Реализация модели "Значение"




		#region Реализация классической модели "Ссылка"


		/// <summary>
		/// Built from ToString, so it depends on PackageName as well as on the four parts.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}//GetHashCode()
		
		public bool Equals(SVersion iOther)
		{
			bool blResult = false;
		
			// Equality is a CComparer.Compare result of 0.
			if (CComparer.Compare<SVersion>(this, iOther) == 0)
			{
				blResult = true;
			}
			
			return blResult;
		}//Equals()
		
		/// <summary>
		/// Any object that is not an SVersion, including null, is unequal.
		/// </summary>
		public override bool Equals(object iOther)
		{
			bool blResult = false;
		
			if (iOther != null)
			{
				if (iOther is SVersion)
				{
					SVersion hOther = (SVersion)iOther;
					blResult = this.Equals(hOther);
				}
			}
		
			return blResult;
		}//Equals()

		
		/// <summary>
		/// Только с SVersion.
		/// </summary>
		/// <param name="iOther"></param>
		/// <param name="iFields"></param>
		/// <returns></returns>
		public int CompareTo(SVersion iOther, VersionComparisonFieldsEnum iFields)
		{
			// Compares only the parts flagged in iFields, in the order PackageName, Major, Minor,
			// Build, Revision, and stops at the first difference; with no flags set the delegate
			// returns 0.
			return CComparer.Compare<SVersion>
			(
				this,
				iOther,
				false,
				delegate(SVersion iX, SVersion iY)
				{
					int intResult = 0;

					if (iFields.HasFlag(VersionComparisonFieldsEnum.PackageName))
					{
						intResult = CComparer.Compare(iX.PackageName, iY.PackageName, false);
					}
					if (intResult == 0 && iFields.HasFlag(VersionComparisonFieldsEnum.Major))
					{
						intResult = iX.Major.CompareTo(iY.Major);
					}
					if (intResult == 0 && iFields.HasFlag(VersionComparisonFieldsEnum.Minor))
					{
						intResult = iX.Minor.CompareTo(iY.Minor);
					}
					if (intResult == 0 && iFields.HasFlag(VersionComparisonFieldsEnum.Build))
					{
						intResult = iX.Build.CompareTo(iY.Build);
					}
					if (intResult == 0 && iFields.HasFlag(VersionComparisonFieldsEnum.Revision))
					{
						intResult = iX.Revision.CompareTo(iY.Revision);
					}

					return intResult;
				}
			);
		}//CompareTo()

		public int CompareTo(SVersion iOther)
		{
			return CComparer.Compare<SVersion>
			(
				this,
				iOther,
				false,
				delegate(SVersion iX, SVersion iY)
				{
					int intResult = 0;
					// CombinedVersion orders all four parts in one comparison; PackageName only
					// breaks ties.
					intResult = iX.CombinedVersion.CompareTo(iY.CombinedVersion);
					if (intResult == 0)
					{
						intResult = CComparer.Compare(iX.PackageName, iY.PackageName, false);
					}
					return intResult;
				}
			);
		}//CompareTo()


		/// <summary>
		/// == and != go through CComparer.Equals, while the ordering operators below go through
		/// CComparer.Compare.
		/// </summary>
		public static bool operator ==(SVersion iX, SVersion iY)
		{
			return CComparer.Equals<SVersion>(iX, iY);
		}//Equals


		public static bool operator !=(SVersion iX, SVersion iY)
		{
			return !CComparer.Equals<SVersion>(iX, iY);
		}//Not Equals


		public static bool operator >(SVersion iX, SVersion iY)
		{
			bool blResult = false;
		
			if (CComparer.Compare<SVersion>(iX, iY) > 0)
			{
				blResult = true;
			}
		
			return blResult;
		}//Greater then.
		
		
		public static bool operator >=(SVersion iX, SVersion iY)
		{
			bool blResult = false;
		
			if (CComparer.Compare<SVersion>(iX, iY) >= 0)
			{
				blResult = true;
			}
		
			return blResult;
		}//Greater then or equals.
		
		
		public static bool operator <(SVersion iX, SVersion iY)
		{
			bool blResult = false;
		
			if (CComparer.Compare<SVersion>(iX, iY) < 0)
			{
				blResult = true;
			}
		
			return blResult;
		}//Less then.
		
		
		public static bool operator <=(SVersion iX, SVersion iY)
		{
			bool blResult = false;
		
			if (CComparer.Compare<SVersion>(iX, iY) <= 0)
			{
				blResult = true;
			}
		
			return blResult;
		}//Less then or equals.

		#endregion//Реализация классической модели "Ссылка"

		#endregion//Методы
	}//SVersion




}//AIPortableService2
