// Stands in for the app's own server: the "unique request" protocol of 015 CRequestManager. A package
// (SRequestsPackage, gzip'd for ProtoBufBinary2) is decoded with the client's own Decl types and
// CSerializer in the mode of the file it was posted to; every SUniqueRequest goes to the handler named
// by its ServerUniqueLogicClassName; the answer is the 8-byte code 1 followed by the serialized
// SResponsesPackage (gzip'd again for ProtoBufBinary2), as CRequestManager reads it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using AIPortableService2;
using CALTARIOClientLibraryDecl1;
using GalroRio;
using SolneDex;

namespace Server
{
	public sealed class CRequestDispatcher
	{
		private sealed class SHandler
		{
			public Type ParamsType;
			public Func<object, object> Body;
		}

		private readonly Dictionary<string, SHandler> mdicHandlers = new Dictionary<string, SHandler>();

		public CRequestDispatcher(CStore iStore)
		{
			CUserRequests.Register(this, iStore);
			CContentRequests.Register(this, iStore);
			CFileRequests.Register(this, iStore);
			CPurchaseRequests.Register(this, iStore);
			CListRequests.Register(this, iStore);
			CReportRequests.Register(this, iStore);
		}

		/// <summary>Binds a ServerUniqueLogicClassName to its handler; the params arrive as TParams (null when the client sent none).</summary>
		public void Register<TParams>(string iClassName, Func<TParams, object> iBody)
		{
			mdicHandlers.Add(iClassName, new SHandler { ParamsType = typeof(TParams), Body = iParams => iBody((TParams)iParams) });
		}

		public byte[] PackageProcess(byte[] iBody, SerializationModesEnum iSerializationMode, bool iZipped)
		{
			SRequestsPackage clsPackage = null;
			try
			{
				if (iZipped)
				{
					iBody = CZip.DataDecompress(iBody);
				}
				clsPackage = CSerializer.SerializedObjectGet<SRequestsPackage>(iBody, iSerializationMode);
			}
			catch (Exception clsException)
			{
				throw new InvalidDataException("The request package could not be read.", clsException);
			}
			if (clsPackage?.Requests == null)
			{
				throw new InvalidDataException("The request package could not be read.");
			}
			SResponsesPackage clsResponses = new SResponsesPackage();
			foreach (SRequest itmRequest in clsPackage.Requests)
			{
				clsResponses.Responses.Add(RequestProcess(itmRequest, iSerializationMode));
			}
			byte[] arrResponses = CSerializer.ObjectSerialize(clsResponses, iSerializationMode);
			if (iZipped)
			{
				arrResponses = CZip.DataCompress(arrResponses, false);
			}
			byte[] arrResult = new byte[8 + arrResponses.Length];
			BinaryPrimitives.WriteInt64LittleEndian(arrResult, 1);
			Buffer.BlockCopy(arrResponses, 0, arrResult, 8, arrResponses.Length);
			return arrResult;
		}

		private SResponse RequestProcess(SRequest iRequest, SerializationModesEnum iSerializationMode)
		{
			try
			{
				SUniqueRequest clsRequest = iRequest as SUniqueRequest;
				if (clsRequest == null)
				{
					throw new InvalidOperationException("Only unique requests are served, not " + iRequest.GetType().Name + ".");
				}
				if (clsRequest.ServerUniqueLogicClassName == null || !mdicHandlers.TryGetValue(clsRequest.ServerUniqueLogicClassName, out SHandler clsHandler))
				{
					throw new InvalidOperationException("No server logic " + clsRequest.ServerUniqueLogicClassName + ".");
				}
				object objParams = null;
				if (clsRequest.InternalParams != null)
				{
					objParams = CSerializer.SerializedObjectGet(clsRequest.InternalParams, clsHandler.ParamsType, iSerializationMode);
					if (objParams == null)
					{
						throw new InvalidOperationException("The params of " + clsRequest.ServerUniqueLogicClassName + " could not be read as " + clsHandler.ParamsType.Name + ".");
					}
				}
				object objResult = clsHandler.Body(objParams);
				if (objResult == null)
				{
					return new SUniqueResponse(iRequest.RequestID, null, null);
				}
				// The client resolves the name with Type.GetType; it holds the same Decl assemblies
				// (one per part, version 1.0.0.0), so the assembly-qualified name resolves there.
				return new SUniqueResponse(iRequest.RequestID, CSerializer.ObjectSerialize(objResult, iSerializationMode), objResult.GetType().AssemblyQualifiedName);
			}
			catch (Exception clsException)
			{
				// A new exception with the messages only: the parameters of a framework exception (streams,
				// params objects) are not all serializable.
				CException clsServerException = CExceptionService.SystemExceptionCreate(clsException.Message);
				clsServerException.ParameterAdd("ExceptionType", clsException.GetType().FullName);
				for (Exception clsInner = clsException.InnerException; clsInner != null; clsInner = clsInner.InnerException)
				{
					clsServerException.ChildExceptionAdd(CExceptionService.SystemExceptionCreate(clsInner.Message));
				}
				CServer.ErrorWrite((iRequest as SUniqueRequest)?.ServerUniqueLogicClassName, clsException);
				return new SServerExceptionResponse(iRequest.RequestID, CSerializer.ObjectSerialize(CExceptionService.ExceptionInfoGet(clsServerException), iSerializationMode));
			}
		}
	}
}
