/*
 * Serializes, deserializes and deep-clones object graphs with protobuf-net, building one runtime
 * TypeModel per root type on first use and caching it. Building walks the type graph by reflection
 * through member types, generic arguments, KnownTypeAttribute types and base classes. Each
 * subclass is registered on its base with a tag above 1000, so subtype tags cannot clash with
 * member tags. The three entry points lock two shared static contexts and create their identity
 * maps only in the outermost call, then set them back to null. Nested calls on the same thread
 * therefore reuse the outer maps.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ProtoBuf.Meta;

using GalroRio;
using CALTARIOClientLibraryDecl1;

namespace AIPortableService2
{
	/// <summary>
	/// All state is static, so every caller in the process shares the model cache and both
	/// contexts.
	/// </summary>
	internal static class CProtoBufSerialization
	{
		// Начальный тэг для элементов, включающих модели наследников
		private const int PROTOBUF_INCLUDE_TAG_START_INDEX = 1000;



		/// <summary>
		/// Типы, сериализуемые на данный момент
		/// </summary>
		private static Dictionary<Type, SSerializationTypeMetadata> mdicConfiguredTypes;
		
		/// <summary>
		/// Контекст сериализации
		/// </summary>
		private static SSerializationContext mclsSerializationContext;
		/// <summary>
		/// Контекст десериализации
		/// </summary>
		private static SDeserializationContext mclsDeserializationContext;



		/// <summary>
		/// A new SDeserializationContext starts with a null InstanceByID, which lets the first
		/// ObjectDeserialize or ObjectClone call own the map; this constructor passes
		/// RethrowException where the other members pass FullInterception or PartialInterception.
		/// </summary>
		static CProtoBufSerialization()
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = null;
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "CProtoBufSerialization()";
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RethrowException, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				//  Инициализация

				mdicConfiguredTypes = new Dictionary<Type, SSerializationTypeMetadata>();

				mclsSerializationContext = new SSerializationContext();
				mclsDeserializationContext = new SDeserializationContext();
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RethrowException, objExceptionHandle, objException, objLocalException,
					arrInputParameters, objProcessingException);
			}
		}



		internal static SSerializationContext SerializationContext
		{
			get
			{
				IExceptionHandle objExceptionHandle = null;
				Object[,] arrInputParameters = null;
				Type objCurrentType = typeof(CProtoBufSerialization);
				String strCurrentMethodName = "get_SerializationContext()";
				SSerializationContext objReturnValue = null;
				Exception objException = null;
				CException objProcessingException = null;
				CException objLocalException = null;


				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objCurrentType,
						strCurrentMethodName, out objLocalException);


					objReturnValue = mclsSerializationContext;
				}
				catch (Exception exc)
				{
					objException = exc;
				}
				finally
				{
					CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objException,
						objLocalException, arrInputParameters, objProcessingException);
				}
				
				return objReturnValue;
			}
		}

		internal static SDeserializationContext DeserializationContext
		{
			get
			{
				IExceptionHandle objExceptionHandle = null;
				Object[,] arrInputParameters = null;
				Type objCurrentType = typeof(CProtoBufSerialization);
				String strCurrentMethodName = "get_DeserializationContext()";
				SDeserializationContext objReturnValue = null;
				Exception objException = null;
				CException objProcessingException = null;
				CException objLocalException = null;


				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objCurrentType,
						strCurrentMethodName, out objLocalException);


					objReturnValue = mclsDeserializationContext;
				}
				catch (Exception exc)
				{
					objException = exc;
				}
				finally
				{
					CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objException,
						objLocalException, arrInputParameters, objProcessingException);
				}
				
				return objReturnValue;
			}
		}



		internal static Object ObjectDeserialize(Type iObjectType, Stream iData, Object iObjectRoot, IEnumerable<Type> iKnownTypes)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iObjectType", iObjectType}, {"iData", iData}, {"iObjectRoot", iObjectRoot},
				{"iKnownTypes", iKnownTypes} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "ObjectDeserialize(System.Type, System.IO.Stream, System.Object, System.Collections.Generic.IEnumerable<System.Type>)";
			Object objReturnValue = null;
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				// The model is fetched or built before the context lock is taken, so building a
				// model for a new type does not hold the deserialization context.
				SSerializationTypeMetadata clsSerializationTypeMetadata = ProtoBufMetaTypeConfigure(iObjectType);


				lock (mclsDeserializationContext)
				{
					bool blnClearDeserializationContextAfterDeserialize = false;

					try
					{
						// Only the outermost call creates the map and marks it for clearing. A C#
						// lock is reentrant on one thread, so a nested ObjectDeserialize reached
						// from inside this Deserialize finds the map already set and shares it.
						if (mclsDeserializationContext.InstanceByID == null)
						{
							blnClearDeserializationContextAfterDeserialize = true;

							mclsDeserializationContext.InstanceByID = new Dictionary<Guid, object>();
						}

						// protobuf-net merges into iObjectRoot when it is not null, and otherwise
						// creates a new instance of iObjectType.
						objReturnValue = clsSerializationTypeMetadata.Model.Deserialize(iData, iObjectRoot, iObjectType);
					}
					finally
					{
						if (blnClearDeserializationContextAfterDeserialize)
						{
							mclsDeserializationContext.InstanceByID = null;
						}
					}
				}
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}

			return objReturnValue;
		}

		internal static Object ObjectClone(Object iObject, IEnumerable<Type> iKnownTypes)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iObject", iObject}, {"iKnownTypes", iKnownTypes} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "ObjectClone(System.Object, System.Collections.Generic.IEnumerable<System.Type>)";
			Object objReturnValue = null;
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				// A null iObject throws at GetType before any lock is taken, and the exception
				// ends in the catch below.
				SSerializationTypeMetadata clsSerializationTypeMetadata = ProtoBufMetaTypeConfigure(iObject.GetType());


				// DeepClone both writes and reads the graph, so it needs both contexts. The locks
				// are taken serialization first, then deserialization; any code that holds both
				// must use this order so that two threads cannot wait on each other.
				lock (mclsSerializationContext)
				{
					lock (mclsDeserializationContext)
					{
						bool blnClearSerializationContextAfterClone = false;

						try
						{
							// The maps are created, and later cleared, only when both are null; if
							// either already exists because an outer call is running, this call
							// touches neither.
							if (mclsSerializationContext.IDByInstance == null && mclsDeserializationContext.InstanceByID == null)
							{
								blnClearSerializationContextAfterClone = true;

								mclsSerializationContext.IDByInstance = new Dictionary<Object, Byte[]>();
								mclsDeserializationContext.InstanceByID = new Dictionary<Guid, object>();
							}

							objReturnValue = clsSerializationTypeMetadata.Model.DeepClone(iObject);
						}
						finally
						{
							if (blnClearSerializationContextAfterClone)
							{
								mclsSerializationContext.IDByInstance = null;
								mclsDeserializationContext.InstanceByID = null;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}

			return objReturnValue;
		}

		internal static void ObjectSerialize(Stream iStream, Object iObject, IEnumerable<Type> iKnownTypes)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iStream", iStream}, {"iObject", iObject}, {"iKnownTypes", iKnownTypes} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "ObjectSerialize(System.IO.Stream, System.Object, System.Collections.Generic.IEnumerable<System.Type>)";
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				SSerializationTypeMetadata clsSerializationTypeMetadata = ProtoBufMetaTypeConfigure(iObject.GetType());

				
				lock (mclsSerializationContext)
				{
					bool blnClearSerializationContextAfterSerialize = false;

					try
					{
						// Same ownership rule as in ObjectDeserialize: only the call that finds
						// IDByInstance null creates it, and the finally block sets it back to
						// null.
						if (mclsSerializationContext.IDByInstance == null)
						{
							blnClearSerializationContextAfterSerialize = true;
							
							mclsSerializationContext.IDByInstance = new Dictionary<Object, Byte[]>();
						}

						clsSerializationTypeMetadata.Model.Serialize(iStream, iObject);
					}
					finally
					{
						if (blnClearSerializationContextAfterSerialize)
						{
							mclsSerializationContext.IDByInstance = null;
						}
					}
				}
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}
		}



		private static SSerializationTypeMetadata ProtoBufMetaTypeConfigure(Type iType)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iType", iType} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "ProtoBufMetaTypeConfigure(System.Type)";
			SSerializationTypeMetadata objReturnValue = null;
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				// The lookup is made inside the lock, so two threads that both miss still
				// build only one model per type.
				lock (mdicConfiguredTypes)
				{
					if (!mdicConfiguredTypes.TryGetValue(iType, out objReturnValue))
					{
						objReturnValue = new SSerializationTypeMetadata();
						objReturnValue.RootSerializedType = iType;

						// With these options, missing types are added on demand, types without
						// ProtoContract are accepted, member tags come from member names, DateTime
						// kind is written, and metadata access waits up to 10 seconds.
						objReturnValue.Model = TypeModel.Create();
				
						objReturnValue.Model.AutoAddMissingTypes = true;
						objReturnValue.Model.AutoAddProtoContractTypesOnly = false;
						objReturnValue.Model.InferTagFromNameDefault = true;
						objReturnValue.Model.IncludeDateTimeKind = true;
						objReturnValue.Model.MetadataTimeoutMilliseconds = 10000;


						// The root is configured first, then the KnownTypeAttribute types gathered
						// while walking it; each configuration call can add entries to KnownTypes.
						ProtoBufMetaTypeConfigure(objReturnValue, iType, true);

						if (objReturnValue.KnownTypes.Count > 0)
						{
							List<Type> lstKnownTypes = new List<Type>(objReturnValue.KnownTypes);
							// Sorting by AssemblyQualifiedName fixes the order in which subclasses
							// are reached, and that order decides the subtype tags
							// MetaTypeSubtypeAppend hands out; the loop walks the sorted copy as
							// it stands at this point.
							lstKnownTypes.Sort((iX, iY) => iX.AssemblyQualifiedName.CompareTo(iY.AssemblyQualifiedName));

							foreach (Type clsKnownType in lstKnownTypes)
							{
								ProtoBufMetaTypeConfigure(objReturnValue, clsKnownType, true);
							}
						}

						// The model is cached only after the whole graph is configured; if
						// configuration throws first, there is no entry, and the next request
						// starts over with a fresh model.
						mdicConfiguredTypes.Add(iType, objReturnValue);
					}
				}
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}

			return objReturnValue;
		}

		private static MetaType ProtoBufMetaTypeConfigure(SSerializationTypeMetadata iMetadata, Type iType, bool iPreserveReferences)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iMetadata", iMetadata}, {"iType", iType}, {"iPreserveReferences", iPreserveReferences} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "ProtoBufMetaTypeConfigure(AIPortableService2.SSerializationTypeMetadata, System.Type, System.Boolean)";
			MetaType objReturnValue = null;
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				// Primitives and types that protobuf-net handles natively are skipped and return
				// null. For an already processed type, TryGetValue in this condition fills the
				// return value, so a repeat visit returns the existing MetaType; this ends
				// recursion on cyclic graphs and still lets a known base receive new subtypes.
				if (!iType.IsPrimitive && !iMetadata.Model.CanSerializeBasicType(iType)
					&& !iMetadata.ProcessedTypes.TryGetValue(iType, out objReturnValue))
				{
					objReturnValue = iMetadata.Model.Add(iType, applyDefaultBehaviour: true);
					iMetadata.ProcessedTypes.Add(iType, objReturnValue);
					// Each new MetaType starts its subtype counter at 0, so its first subclass
					// gets tag 1001.
					iMetadata.SubtypeIncludeTags.Add(objReturnValue, 0);

					if (iType.IsClass)
					{
						if (iType == typeof(Object))
						{
							// Object itself is mapped to SObjectSurrogate with reference tracking
							// off; IsSurrogateUsed records that this model contains the surrogate.
							objReturnValue.SetSurrogate(typeof(SObjectSurrogate));
							iMetadata.IsSurrogateUsed = true;
							objReturnValue.AsReferenceDefault = false;
						}
						else if (iPreserveReferences)
						{
							// Reference tracking becomes the default only when iPreserveReferences
							// is true; otherwise the default is left as protobuf-net set it.
							objReturnValue.AsReferenceDefault = true;
						}
					}

					// The attributes are read with inherit true, so a KnownTypeAttribute on a base
					// class also counts here.
					foreach (KnownTypeAttribute clsKnownTypeAttribute in iType.GetCustomAttributes(typeof(KnownTypeAttribute), true))
					{
						iMetadata.KnownTypes.Add(clsKnownTypeAttribute.Type);
					}

					List<ValueMember> lstFields = new List<ValueMember>(objReturnValue.GetFields());
					// Visiting members in field number order keeps the recursion, and the subtype
					// tags handed out along the way, the same on every build.
					lstFields.Sort((iX, iY) => iX.FieldNumber.CompareTo(iY.FieldNumber));

					foreach (ValueMember clsField in lstFields)
					{
						bool blnPreserveReference = iPreserveReferences;

						Object[] arrCustomAttributes = clsField.Member.
							GetCustomAttributes(typeof(CProtobufDataMemberAttribute), false);

						// A CProtobufDataMemberAttribute with PreserveReferences false turns
						// preservation off for the types reached through this member; it can never
						// turn preservation on.
						foreach (Object objCustomAttribute in arrCustomAttributes)
						{
							if (!((CProtobufDataMemberAttribute) objCustomAttribute).PreserveReferences)
							{
								blnPreserveReference = false;
								break;
							}
						}

						// For a member with a DefaultType, only its generic arguments are
						// configured and AsReference is left unchanged; otherwise class members
						// other than Object are written as references, and all other members,
						// Object included, are not.
						if (clsField.DefaultType != null)
						{
							if (clsField.DefaultType.IsGenericType)
							{
								foreach (Type clsGenericArgument in clsField.DefaultType.GetGenericArguments())
								{
									ProtoBufMetaTypeConfigure(iMetadata, clsGenericArgument, blnPreserveReference);
								}
							}
						}
						else
						{
							if (clsField.MemberType.IsClass && clsField.MemberType != typeof(Object))
							{
								clsField.AsReference = true;
							}
							else
							{
								clsField.AsReference = false;
							}

							ProtoBufMetaTypeConfigure(iMetadata, clsField.MemberType, blnPreserveReference);
						}


						// Tags from 1001 upward belong to subtypes, so a member numbered 1000 or
						// more is rejected; the check runs after that member's types are
						// configured.
						if (clsField.FieldNumber >= PROTOBUF_INCLUDE_TAG_START_INDEX)
						{
							CExceptionService.SystemExceptionThrow("Обнаружено значение номера сериализуемого поля, выходящее за доспустимый диапозон.",
								"clsField.Name", clsField.Name, "iType", iType);
						}
					}


					// The base is configured with the caller's iPreserveReferences, not the
					// per-member flag, and the chain stops before Object and ValueType; each type
					// is processed once per model, so it is appended to its base at most once.
					if (iType.BaseType != null && iType.BaseType != typeof(Object) && iType.BaseType != typeof(ValueType))
					{
						MetaType clsBaseType = ProtoBufMetaTypeConfigure(iMetadata, iType.BaseType, iPreserveReferences);

						if (clsBaseType != null)
						{
							MetaTypeSubtypeAppend(iMetadata, clsBaseType, iType);
						}
					}
				}
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}

			return objReturnValue;
		}

		private static void MetaTypeSubtypeAppend(SSerializationTypeMetadata iMetadata, MetaType iBaseType, Type iSubclass)
		{
			IExceptionHandle objExceptionHandle = null;
			Object[,] arrInputParameters = new Object[,]{ {"iMetadata", iMetadata}, {"iBaseType", iBaseType}, {"iSubclass", iSubclass} };
			Type objCurrentType = typeof(CProtoBufSerialization);
			String strCurrentMethodName = "MetaTypeSubtypeAppend(AIPortableService2.SSerializationTypeMetadata, ProtoBuf.Meta.MetaType, System.Type)";
			Exception objException = null;
			CException objProcessingException = null;
			CException objLocalException = null;


			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objCurrentType,
					strCurrentMethodName, out objLocalException);


				// The increment comes before the read, so a counter that starts at 0 gives tags
				// 1001, 1002 and so on per base type, in the order its subclasses are met;
				// changing that order or the 1000 start changes the tags written for subclasses.
				iMetadata.SubtypeIncludeTags[iBaseType]++;
				int intIncludeIndex = iMetadata.SubtypeIncludeTags[iBaseType];

				iBaseType.AddSubType(PROTOBUF_INCLUDE_TAG_START_INDEX + intIncludeIndex, iSubclass);
			}
			catch (Exception exc)
			{
				objException = exc;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PartialInterception, objExceptionHandle, objException,
					objLocalException, arrInputParameters, objProcessingException);
			}
		}
	}


	/// <summary>
	/// Within CProtoBufSerialization, InstanceByID is non-null only while an outermost
	/// ObjectDeserialize or ObjectClone call is running.
	/// </summary>
	internal class SDeserializationContext
	{
		public Dictionary<Guid, Object> InstanceByID;
		public SerializationOptionsEnum? Options;
	}
}
