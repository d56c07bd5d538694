/*
 * Data-contract enum naming the payload kind an SStructureInfo holds; its setters assign every
 * member except None and Truncated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio {
	[DataContract]
	public enum StructureTypesEnum {
		[EnumMember]
		None,
		[EnumMember]
		ExceptionInfo,
		[EnumMember]
		Simple,
		[EnumMember]
		Fields,
		[EnumMember]
		Dictionary,
		[EnumMember]
		Collection,
		[EnumMember]
		Exception,
		[EnumMember]
		Truncated,
		[EnumMember]
		Serialized
	}
}
