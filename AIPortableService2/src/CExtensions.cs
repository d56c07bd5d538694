/*
 * Small extension helpers. They give CSerializer a call form on the object itself, format dates
 * and durations as underscore-separated log strings, and define a Google product data contract.
 * CJSON parses JSON and reads values, returning false instead of throwing on empty or malformed
 * text.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using GalroRio;

namespace AIPortableService2
{
    /// <summary>
    /// The call form some parts use for CSerializer (obj.ObjectSerialize(), data.SerializedObjectGet&lt;T&gt;()).
    /// </summary>
    public static class CSerializerExtensions
    {
        public static Byte[] ObjectSerialize(this Object iObject)
        {
            return CSerializer.ObjectSerialize(iObject);
        }

        public static ObjectType SerializedObjectGet<ObjectType>(this Byte[] iSerializerData)
        {
            return CSerializer.SerializedObjectGet<ObjectType>(iSerializerData);
        }
    }

    public static class CDateTimeExtensions 
    {
        public static string ToLogString(this DateTime iValue, bool iSecondFractions = false)
        {
            // Uses 24-hour time with underscores throughout; with the flag, six fractional-second
            // digits are added after another underscore.
            return iValue.ToString(iSecondFractions ? "yyyy_MM_dd__HH_mm_ss_ffffff" : "yyyy_MM_dd__HH_mm_ss");
        }

		public static string ToLogString(this TimeSpan iValue, Boolean iSecondFractions = false)
		{
			// Underscores are escaped because TimeSpan custom formats need literal characters
			// escaped. hh is only the hours part, so 1 day 2 hours gives "02_00_00", and 1h 2m 3s
			// gives "01_02_03".
			return iValue.ToString(iSecondFractions ? "hh\\_mm\\_ss\\_ffffff" : "hh\\_mm\\_ss");
		}
    }

	/// <summary>
	/// IsReference makes the serializer keep object identity, writing repeated references once.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SGoogleProduct
	{
		#region Поля
		[DataMember]
		public String Kind;

		[DataMember]
		public Boolean IsComsumed;

		[DataMember]
		public String DeveloperPayload;

		[DataMember]
		public GoogleProductPurchaseStatesEnum PurchaseState;

		[DataMember]
		public DateTime PurchaseTime;
		#endregion
	}

	public static class CJSON
	{
		#region TryParse

		/// <summary>
		/// Returns false with a null output for null or whitespace text, or when JObject.Parse
		/// throws, for example on a JSON array.
		/// </summary>
		public static Boolean TryParse(this String iJSON, out JObject oJObject)
		{
			Boolean blnResult = false;
			JObject clsJObject = null;
			if (!string.IsNullOrWhiteSpace(iJSON)) {
				try {
					clsJObject = JObject.Parse(iJSON);
					blnResult = true;
                } catch { }
			}
            oJObject = clsJObject;
			return blnResult;
		}

		public static Boolean TryParse(this String iJSON, out JArray oJArray)
		{
			Boolean blnResult = false;
			JArray clsJArray = null;
            if (!string.IsNullOrWhiteSpace(iJSON))
            {
                try
                {
                    clsJArray = JArray.Parse(iJSON);
					blnResult = true;
                } catch { }
			}
            oJArray = clsJArray;
			return blnResult;
		}

		/// <summary>
		/// The object or array overload, chosen by the container type the caller asks for.
		/// </summary>
		public static Boolean TryParse<T>(this String iJSON, out T oJContainer) where T : JContainer
		{
			Boolean blnResult = false;
			JContainer clsJContainer = null;
			// Any T other than JArray goes to the object parser. If T is some other JContainer,
			// the cast below yields null and the method returns false.
			if (typeof(T) == typeof(JArray)) {
				JArray clsJArray;
				blnResult = TryParse(iJSON, out clsJArray);
				clsJContainer = clsJArray;
			} else {
				JObject clsJObject;
				blnResult = TryParse(iJSON, out clsJObject);
				clsJContainer = clsJObject;
			}
			oJContainer = clsJContainer as T;
			return blnResult && oJContainer != null;
		}
		
		#region SingleValue

		/// <summary>
		/// Returns true whenever the key exists, even if its value is JSON null. Value&lt;T&gt;
		/// throws if the token cannot be converted to T.
		/// </summary>
		public static Boolean TryGetValue<T>(this JObject iData, String iKey, out T oValue)
		{
			Boolean blnResult = false;
			T clsValue = default(T);
			JToken clsJToken;
			if (iData.TryGetValue(iKey, out clsJToken)) {
				blnResult = true;
				clsValue = clsJToken.Value<T>();
			}
			oValue = clsValue;
			return blnResult;
		}
		
		/// <summary>
		/// Conversion order: the given converter, else string parsing when T1 is String, else a
		/// general conversion. The result is false only when the key is missing.
		/// </summary>
		public static Boolean TryGetValue<T1, T2>(this JObject iData, String iKey, Func<T1, T2> iConverter, out T2 oValue)
		{
			Boolean blnResult = false;
			T2 clsValue = default(T2);
			T1 clsRawValue;
			if (TryGetValue(iData, iKey, out clsRawValue)) {
				blnResult = true;
				if (iConverter != null) {
					clsValue = iConverter(clsRawValue);
				} else if (typeof(T1) == typeof(String)) {
					clsValue = CConverter.StringValueConvert<T2>(clsRawValue as String);
				} else {
					clsValue = CConverter.ValueConvert<T2>(clsRawValue);
				}
			} 
			oValue = clsValue;
			return blnResult;
		}
		
		#endregion
		
		#endregion
	}
}
