/*
 * Describes one value for data-contract serialization as a tagged union: mclsData holds the
 * payload and Type records its kind. Each typed property setter stores its value in mclsData and
 * sets the matching Type. Each getter casts back with as, so it yields null when the payload is
 * another kind. SThreadExecutionProfile separately groups a thread with its method profiles and a
 * stack of executing calls.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio {
    /// <summary>
    /// IsReference keeps shared object identity in the serialized graph, and KnownType lets the
    /// serializer accept these runtime types in the object-typed mclsData.
    /// </summary>
    [DataContract(IsReference = true)]
	[KnownType(typeof(SExceptionInfo))]
	[KnownType(typeof(SCollectionInfo))]
	[KnownType(typeof(SDictionaryInfo))]
	[KnownType(typeof(SFieldsInfo))]
	[KnownType(typeof(SSimpleExceptionInfo))]
	public class SStructureInfo {
		[DataMember]
		public string TypeName;
		[DataMember]
		public string SerializationException;
		[DataMember]
		public StructureTypesEnum Type;
		[DataMember]
		public object mclsData;

		public SSimpleExceptionInfo Exception {
			get { return mclsData as SSimpleExceptionInfo; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Exception;
			}
		}

		public SExceptionInfo ExceptionInfo {
			get { return mclsData as SExceptionInfo; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.ExceptionInfo;
			}
		}

		public string SimpleData {
			get { return mclsData as string; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Simple;
			}
		}

		/// <summary>
		/// Shares the string getter with SimpleData, so only Type tells which of the two was set.
		/// </summary>
		public string SerializedDataID {
			get { return mclsData as string; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Serialized;
			}
		}

		public SCollectionInfo CollectionInfo {
			get { return mclsData as SCollectionInfo; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Collection;
			}
		}

		public SDictionaryInfo DictionaryInfo {
			get { return mclsData as SDictionaryInfo; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Dictionary;
			}
		}

		public SFieldsInfo FieldsInfo {
			get { return mclsData as SFieldsInfo; }
			set {
				mclsData = value;
				Type = StructureTypesEnum.Fields;
			}
		}
	}

	internal class SThreadExecutionProfile {
		public System.Threading.Thread Thread;

		//Profile for some amount of called methods
		public Dictionary<System.Reflection.MethodBase, SMethodExecutionProfile> MethodProfiles;
		//Stack of all executing methods
		public Stack<SMethodCallInstance> CallStack;
		public long Generaion;

		public SThreadExecutionProfile() {
			this.MethodProfiles = new Dictionary<System.Reflection.MethodBase, SMethodExecutionProfile>();
			this.CallStack = new Stack<SMethodCallInstance>();
		}
	}

}
