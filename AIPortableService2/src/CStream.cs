/*
 * Reads bytes from a Stream into a new array or a caller's array, and copies one stream into
 * another in chunks. Both can target a byte count and report progress. Every public overload only
 * records its arguments, runs its body between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess, and forwards to InternalDataRead or InternalStreamCopy. InternalStreamCopy
 * calls InternalDataRead once per chunk and writes what came back to the target, so the read rules
 * (stop on an empty read, or after one read when asked) also govern copying. InternalDataRead
 * grows its own array through BufferSizeEnsure when no length is known.
 */
using System;
using System.IO;

using GalroRio;


namespace AIPortableService2
{
	public static class CStream
	{
		#region Поля-константы

		/// <summary>
		/// Starting size of the array InternalDataRead allocates when no length is given, and the
		/// chunk size the four-argument StreamCopy uses.
		/// </summary>
		public const int BUFFER_LENGTH = 32768;//Длина внутреннего буфера.
		/// <summary>
		/// Bytes requested per Stream.Read when no length is given; with a caller's buffer the
		/// request is further limited to the free space left in it.
		/// </summary>
		public const int READ_LENGTH = 8192;//Длина одной операции чтения данных из потока.

		#endregion//Поля-константы




		#region Чтение

		/// <summary>
		/// Выделяет внутренний буфер длиной не более чем iLength.
		/// </summary>
		/// <param name="iSource"></param>
		/// <param name="iLength"></param>
		/// <param name="iThrowExceptionOnUnexpectedLength"></param>
		/// <returns></returns>
		public static byte[] DataRead(Stream iSource, int? iLength, bool iThrowExceptionOnUnexpectedLength)
		{
			// Returns a new array holding what was read. With iLength null the stream is read to
			// its end and the array is trimmed to the bytes received, e.g. 100 bytes then end of
			// stream gives a 100-byte array. With iLength set the read stops after that many
			// bytes. An empty stream yields null rather than an empty array, except that iLength 0
			// yields a zero-length array.
			IExceptionHandle hExsHandle = null;
			// Argument name and value pairs, handed to AfterBodyProcess together with any caught
			// exception.
			object[,] hvaParameters = new object[,]{{"iSource", iSource}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}};
			// The public overloads pass ExceptionThrow, where the internal methods pass
			// ExceptionContainerReturn; AfterBodyProcess receives this value with the caught
			// exception.
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			// Signature text passed to BeforeBodyProcess; keep it in step with the parameter list
			// whenever the signature changes.
			string strMethodName = "DataRead(System.IO.Stream, System.Nullable<System.Int32>, System.Boolean)";
			byte[] baMethodResult = null;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				int intReadedLength;
				// No caller buffer, no offset and no stop after the first read. The out count is
				// not used because a partial result is already trimmed to its length.
				baMethodResult = InternalDataRead(iSource, null, null, iLength, iThrowExceptionOnUnexpectedLength, false, null, out intReadedLength);
			}
			catch (Exception hException)
			{
				// The exception is captured instead of propagating directly and is passed to
				// AfterBodyProcess below; baMethodResult stays null in that case.
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return baMethodResult;
		}//DataRead()


		/// <summary>
		/// Same as the overload above, but iTaskProgress gets ProgressUpdate with the expected
		/// length and the bytes read so far: once with 0 before reading, then after every loop
		/// pass.
		/// </summary>
		public static byte[] DataRead(Stream iSource, int? iLength, bool iThrowExceptionOnUnexpectedLength, CProgress iTaskProgress)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSource", iSource}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iTaskProgress", iTaskProgress}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "DataRead(System.IO.Stream, System.Nullable<System.Int32>, System.Boolean, AIPortableService2.CProgress)";
			byte[] baMethodResult = null;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				int intReadedLength;
				baMethodResult = InternalDataRead(iSource, null, null, iLength, iThrowExceptionOnUnexpectedLength, false, iTaskProgress, out intReadedLength);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return baMethodResult;
		}//DataRead()


		/// <summary>
		/// Reads into the caller's iBuffer starting at iBufferOffset and returns the byte count;
		/// the buffer is never resized. With iLength null it reads until end of stream or until the
		/// buffer is full past the offset.
		/// </summary>
		public static int DataRead(Stream iSource, byte[] iBuffer, int iBufferOffset, int? iLength, bool iThrowExceptionOnUnexpectedLength)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSource", iSource}, {"iBuffer", iBuffer}, {"iBufferOffset", iBufferOffset}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "DataRead(System.IO.Stream, System.Byte[], System.Int32, System.Nullable<System.Int32>, System.Boolean)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				// The returned array is iBuffer itself or null, so only the out count is kept as
				// the result.
				InternalDataRead(iSource, iBuffer, iBufferOffset, iLength, iThrowExceptionOnUnexpectedLength, false, null, out intMethodResult);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return intMethodResult;
		}//DataRead()


		/// <summary>
		/// Caller-buffer read as above, with progress reported to iTaskProgress.
		/// </summary>
		public static int DataRead(Stream iSource, byte[] iBuffer, int iBufferOffset, int? iLength, bool iThrowExceptionOnUnexpectedLength, CProgress iTaskProgress)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSource", iSource}, {"iBuffer", iBuffer}, {"iBufferOffset", iBufferOffset}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iTaskProgress", iTaskProgress}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "DataRead(System.IO.Stream, System.Byte[], System.Int32, System.Nullable<System.Int32>, System.Boolean, AIPortableService2.CProgress)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				InternalDataRead(iSource, iBuffer, iBufferOffset, iLength, iThrowExceptionOnUnexpectedLength, false, iTaskProgress, out intMethodResult);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return intMethodResult;
		}//DataRead()

		#endregion//Чтение




		#region Копирование

		/// <summary>
		/// Copies up to iLength bytes, or to end of stream when it is null, in chunks of
		/// iBufferLength and returns the bytes written. With iFinishReadIfAnyDataReceived each
		/// chunk is written after a single Stream.Read instead of waiting until the chunk is full.
		/// iProgressDelegate is called after each chunk and once more at the end with finished set.
		/// </summary>
		public static int StreamCopy(Stream iSourceStream, Stream iTargetStream, int iBufferLength, int? iLength, bool iThrowExceptionOnUnexpectedLength, bool iFinishReadIfAnyDataReceived, object iUserState, StreamCopyProgressDelegate iProgressDelegate)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSourceStream", iSourceStream}, {"iTargetStream", iTargetStream}, {"iBufferLength", iBufferLength}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iFinishReadIfAnyDataReceived", iFinishReadIfAnyDataReceived}, {"iUserState", iUserState}, {"iProgressDelegate", iProgressDelegate}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "StreamCopy(System.IO.Stream, System.IO.Stream, System.Int32, System.Nullable<System.Int32>, System.Boolean, System.Boolean, System.Object, AIPortableService2.CStream.StreamCopyProgressDelegate)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				intMethodResult = InternalStreamCopy(iSourceStream, iTargetStream, iBufferLength, iLength, iThrowExceptionOnUnexpectedLength, iFinishReadIfAnyDataReceived, iUserState, iProgressDelegate);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return intMethodResult;
		}//StreamCopy()


		/// <summary>
		/// Same copy without the single-read flag: each chunk is filled until it is full or the
		/// stream ends before it is written.
		/// </summary>
		public static int StreamCopy(Stream iSourceStream, Stream iTargetStream, int iBufferLength, int? iLength, bool iThrowExceptionOnUnexpectedLength, object iUserState, StreamCopyProgressDelegate iProgressDelegate)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSourceStream", iSourceStream}, {"iTargetStream", iTargetStream}, {"iBufferLength", iBufferLength}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iUserState", iUserState}, {"iProgressDelegate", iProgressDelegate}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "StreamCopy(System.IO.Stream, System.IO.Stream, System.Int32, System.Nullable<System.Int32>, System.Boolean, System.Object, AIPortableService2.CStream.StreamCopyProgressDelegate)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				intMethodResult = InternalStreamCopy(iSourceStream, iTargetStream, iBufferLength, iLength, iThrowExceptionOnUnexpectedLength, false, iUserState, iProgressDelegate);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return intMethodResult;
		}//StreamCopy()


		/// <summary>
		/// Copy with BUFFER_LENGTH chunks and no progress callback.
		/// </summary>
		public static int StreamCopy(Stream iSourceStream, Stream iTargetStream, int? iLength, bool iThrowExceptionOnUnexpectedLength)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSourceStream", iSourceStream}, {"iTargetStream", iTargetStream}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionThrow;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "StreamCopy(System.IO.Stream, System.IO.Stream, System.Nullable<System.Int32>, System.Boolean)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				intMethodResult = InternalStreamCopy(iSourceStream, iTargetStream, BUFFER_LENGTH, iLength, iThrowExceptionOnUnexpectedLength, false, null, null);
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			return intMethodResult;
		}//StreamCopy()

		#endregion//Копирование




		#region Внутренние механизмы

		#region Внутренние механизмы копирования данных

		/// <summary>
		/// Копирует данные из iSourceStream в iTargetStream.
		/// </summary>
		/// <param name="iSourceStream"></param>
		/// <param name="iTargetStream"></param>
		/// <param name="iBufferLength"></param>
		/// <param name="iLength"></param>
		/// <param name="iThrowExceptionOnUnexpectedLength"></param>
		/// <param name="iFinishReadIfAnyDataReceived"></param>
		/// <param name="iUserState"></param>
		/// <param name="iProgressDelegate">Механизм извещения о ходе процесса копирования.</param>
		/// <returns></returns>
		private static int InternalStreamCopy(Stream iSourceStream, Stream iTargetStream, int iBufferLength, int? iLength, bool iThrowExceptionOnUnexpectedLength, bool iFinishReadIfAnyDataReceived, object iUserState, StreamCopyProgressDelegate iProgressDelegate)
		{
			// The progress lambda captures this variable itself, not a copy, so each callback sees
			// the count after the latest write.
			int intCopiedLength;
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSourceStream", iSourceStream}, {"iTargetStream", iTargetStream}, {"iBufferLength", iBufferLength}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iFinishReadIfAnyDataReceived", iFinishReadIfAnyDataReceived}, {"iUserState", iUserState}, {"iProgressDelegate", iProgressDelegate}};
			// With ExceptionContainerReturn a failure is wrapped by MethodExceptionCreate into
			// hMethodExceptionContainer, which the final progress call then receives.
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionContainerReturn;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "InternalStreamCopy(System.IO.Stream, System.IO.Stream, System.Int32, System.Nullable<System.Int32>, System.Boolean, System.Boolean, System.Object, AIPortableService2.CStream.StreamCopyProgressDelegate)";
			int intMethodResult = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				#region Копировать данные из iSourceStream в iTargetStream.
				// One scratch array is reused for every chunk. An iBufferLength of 0 makes every
				// request 0, so the loop ends at once with nothing copied.
				byte[] baBuffer = new byte[iBufferLength];
				bool blStopCopy = false;
				intCopiedLength = 0;

				while (blStopCopy == false)
				{
					int intReadLength = iBufferLength;
					if (iLength != null)
					{
						// Trims the last chunk so the total never passes iLength. For example,
						// iBufferLength 32768 and iLength 50000 give reads of 32768 and then
						// 17232, after which a request of 0 ends the loop.
						if ((intReadLength + intCopiedLength) > (int)iLength)
						{
							//Производимая операция чтения из потока приведет к передаче
							//данных, выходящих за пределы ожидаемой общей длины.
							intReadLength = (int)iLength - intCopiedLength;
						}
					}
					// With iLength set this means everything expected has been copied; without it,
					// only an iBufferLength of 0 gets here.
					if (intReadLength == 0)
					{
						//Операция чтения порабатывается в штатном режиме.
						//Общая длина прочитанных данных равна указанной общей длине. Все OK.
						blStopCopy = true;
						break;
					}

					int intReadedLength;
						// Asks for exactly intReadLength bytes with no length check, so a short
						// stream returns fewer bytes instead of throwing. InternalDataRead keeps
						// reading until the chunk is full unless the stream ends or the
						// single-read flag is set.
						InternalDataRead(iSourceStream, baBuffer, 0, intReadLength, false, iFinishReadIfAnyDataReceived, null, out intReadedLength);

					// Zero bytes means the source has ended; any mismatch with iLength is judged
					// after the loop.
					if (intReadedLength == 0)
					{
						blStopCopy = true;
						break;
					}

					// Only the bytes actually received are written, which can be fewer than the
					// chunk size.
					iTargetStream.Write(baBuffer, 0, intReadedLength);
					intCopiedLength = intCopiedLength + intReadedLength;

						if (iProgressDelegate != null)
						{
							// The per-chunk callback runs through CodeInCompositeErrorExecute,
							// with finished false and no exception.
							CExceptionService.CodeInCompositeErrorExecute(() =>
							{
									iProgressDelegate(iUserState, iLength, intCopiedLength, false, null);
							});
						}
				}
				#endregion//Копировать данные из iSourceStream в iTargetStream.

				// A short copy is reported only when iLength is set and the flag asks for it. The
				// exception carries both counts in Data and is caught below, so intMethodResult
				// stays 0.
				if (iLength != null)
				{
					if (iThrowExceptionOnUnexpectedLength)
					{
						if ((int)iLength != intCopiedLength)
						{
							Exception hContainer = new Exception("Не удалось скопировать указанное количество данных.");
							hContainer.Data.Add("iLength", iLength);
							hContainer.Data.Add("intCopiedLength", intCopiedLength);
							throw hContainer;
						}
					}
				}

				intMethodResult = intCopiedLength;
			}
			catch (Exception hException)
			{
				// The body's failure becomes a container object here rather than propagating.
				hMethodExceptionContainer = CExceptionService.MethodExceptionCreate(hExsHandle, hException);
			}
			finally
			{
				CException hCompositeException = null;
				try
				{
	#region Оповестить о завершении процесса копирования.
	// The final callback runs in finally, so it fires on success and failure alike. It gets
	// finished true, the total copied (0 after a failure) and the exception container or null.
	hCompositeException = CExceptionService.CompositeExceptionOpen();

	try
	{
		if (iProgressDelegate != null)
		{
			iProgressDelegate(iUserState, iLength, intMethodResult, true, hMethodExceptionContainer);
		}
	}
	catch (Exception hContainer)
	{
		// A throwing final callback is collected into the composite exception rather than
		// replacing the copy result.
		CExceptionService.CompositeExceptionElementAdd(hCompositeException, hContainer);
	}
	#endregion//Оповестить о завершении процесса копирования.
				}
				catch (Exception hFinalizerException)
				{
					hMethodException = hFinalizerException;
				}

				// Receives the body's exception container, the callback errors and any failure of
				// the finalizer block itself.
				CExceptionService.AfterFinalizerProcess(enErrorHandleType, hExsHandle, hMethodExceptionContainer, hCompositeException, hMethodException, hvaParameters);
			}

			return intMethodResult;
		}//InternalStreamCopy()

		#endregion//Внутренние механизмы копирования данных




		#region Внутренние механизмы чтения данных

		/// <summary>
		/// Core reader behind every DataRead and each copy chunk. It fills iBuffer from
		/// iBufferOffset when given, otherwise its own array sized iLength or BUFFER_LENGTH. It
		/// loops on Stream.Read until iLength bytes are in, the stream returns 0, the buffer has no
		/// room, or one read has happened with iFinishReadIfAnyDataReceived set. The byte count
		/// goes out through oTotalReadLength.
		/// </summary>
		private static byte[] InternalDataRead(Stream iSource, byte[] iBuffer, int? iBufferOffset, int? iLength, bool iThrowExceptionOnUnexpectedLength, bool iFinishReadIfAnyDataReceived, CProgress iTaskProgress, out int oTotalReadLength)
		{
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iSource", iSource}, {"iBuffer", iBuffer}, {"iBufferOffset", iBufferOffset}, {"iLength", iLength}, {"iThrowExceptionOnUnexpectedLength", iThrowExceptionOnUnexpectedLength}, {"iFinishReadIfAnyDataReceived", iFinishReadIfAnyDataReceived}, {"iTaskProgress", iTaskProgress}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionContainerReturn;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "InternalDataRead(System.IO.Stream, System.Byte[], System.Nullable<System.Int32>, System.Nullable<System.Int32>, System.Boolean, System.Boolean, AIPortableService2.CProgress, System.Int32)";
			byte[] baMethodResult = null;
			int intTotalReadLength = 0;
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				// An offset without a buffer has no target, so it is rejected before anything is
				// read.
				if (iBufferOffset != null && iBuffer == null)
				{
					throw new Exception("Указано значение iBufferOffset, но не указана ссылка на iBuffer.");
				}

				//Назначить внутренний или внешний буфер.
				if (iBuffer != null)
				{
					baMethodResult = iBuffer;
				}
				else
				{
					// A known length sizes the array exactly, so BufferSizeEnsure never has to
					// grow it; otherwise the array starts at BUFFER_LENGTH and grows on demand.
					if (iLength != null)
					{
						baMethodResult = new byte[(int)iLength];
					}
					else
					{
						baMethodResult = new byte[BUFFER_LENGTH];
					}
				}

				bool blStopReading = false;

				if (iTaskProgress != null) {iTaskProgress.ProgressUpdate((long?)iLength, 0);}//Оповестить о факте начала операции чтения.
				while (blStopReading == false)
				{
					int intReadRequestLength;
					if (iLength != null)
					{
						// Asks for everything still missing in one call; Stream.Read may return
						// less, and then the loop repeats.
						intReadRequestLength = (int)iLength - intTotalReadLength;
					}
					else
					{
						intReadRequestLength = READ_LENGTH;
						if (iBuffer != null)
						{
							// A caller's buffer is never grown, so the request is limited to the
							// space left in it after iBufferOffset.
							int intBufferSpace = iBuffer.Length - intTotalReadLength - (iBufferOffset ?? 0);
							if (intBufferSpace < intReadRequestLength)
							{
								intReadRequestLength = intBufferSpace;
							}
						}
					}
					// A zero request ends the loop: the length is reached, the caller's buffer is
					// full, or iLength is 0.
					if (intReadRequestLength == 0)
					{
						blStopReading = true;
					}
					else
					{
						if (iBuffer == null)
						{
							// Makes room for this request in the internal array, growing it by
							// BufferSizeEnsure's doubling rule.
							BufferSizeEnsure(ref baMethodResult, intTotalReadLength + intReadRequestLength);
						}
						else
						{
							// The caller's buffer is never grown; one shorter than the bytes read
							// so far plus this request is an error.
							if (iBuffer.Length < intTotalReadLength + intReadRequestLength)
							{
								Exception hContainer = new Exception("В указанном буфере недостаточно данных.");
								hContainer.Data.Add("iBuffer.Length", iBuffer.Length);
								hContainer.Data.Add("intTotalReadLength + intReadRequestLength", intTotalReadLength + intReadRequestLength);
								throw hContainer;
							}
						}

						int intReadIndex = intTotalReadLength;
						if (iBufferOffset != null)
						{
							// Data lands after the bytes already read, shifted by the caller's
							// offset.
							intReadIndex = intReadIndex + (int)iBufferOffset;//Сдвиг от начала буфера.
						}
						int intReadedLength = iSource.Read(baMethodResult, intReadIndex, intReadRequestLength);
						// The non-short-circuit | evaluates both sides. Either an empty read or
						// the single-read flag stops the loop, but the bytes from this read are
						// still counted below.
						if (intReadedLength == 0 | iFinishReadIfAnyDataReceived == true)
						{
							blStopReading = true;
						}
						intTotalReadLength = intTotalReadLength + intReadedLength;
					}
					if (iTaskProgress != null) {iTaskProgress.ProgressUpdate((long?)iLength, intTotalReadLength);}//Оповестить о новом событии чтения.
				}

				// When iLength is null this comparison is always true, because an int compared
				// with a null int? is unequal; that routes unbounded reads into the trimming
				// branch.
				if (intTotalReadLength != iLength)
				{
					if (iThrowExceptionOnUnexpectedLength == true && iLength != null)
					{
						Exception hContainer = new Exception("Не удалось прочитать указанное количество данных.");
						hContainer.Data.Add("iLength", iLength);
						hContainer.Data.Add("intTotalReadLength", intTotalReadLength);
						throw hContainer;
					}
					else
					{
						// Nothing read gives null even when a caller's buffer was supplied, so
						// only the count reliably tells an empty read.
						if (intTotalReadLength == 0)
						{
							baMethodResult = null;
						}
						else
						{
							if (iBuffer == null)
							{
								// Only an internally allocated array is trimmed, e.g. a 65536-byte
								// array holding 40000 bytes becomes 40000 long; a caller's buffer
								// keeps its size.
								Array.Resize<byte>(ref baMethodResult, intTotalReadLength);
							}
						}
					}
				}
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);

			oTotalReadLength = intTotalReadLength;
			return baMethodResult;
		}//InternalDataRead()

		/// <summary>
		/// Не обеспечивает постоянство размерности завершающего блока внутреннего буфера.
		/// </summary>
		/// <param name="iBuffer"></param>
		/// <param name="iRequiredSize"></param>
		private static void BufferSizeEnsure(ref byte[] iBuffer, int iRequiredSize)
		{
			// Grows the array passed by ref, so the caller's variable sees the new one;
			// Array.Resize keeps the existing bytes. The new size is double the old when that
			// exceeds iRequiredSize, capped at Int32.MaxValue, and otherwise exactly
			// iRequiredSize. So 32768 needing 40960 becomes 65536, while 32768 needing 70000
			// becomes 70000. An array already large enough is left as is.
			IExceptionHandle hExsHandle = null;
			object[,] hvaParameters = new object[,]{{"iBuffer", iBuffer}, {"iRequiredSize", iRequiredSize}};
			MethodErrorHandleTypesEnum enErrorHandleType = MethodErrorHandleTypesEnum.ExceptionContainerReturn;
			Type hMethodOwner = typeof(CStream);
			string strMethodName = "BufferSizeEnsure(System.Byte[], System.Int32)";
			Exception hMethodException = null;
			CException hMethodExceptionContainer = null;
			CException hMethodFinalizerException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(enErrorHandleType, hExsHandle, hMethodOwner, strMethodName, ref hMethodFinalizerException);
				if (iBuffer.Length < iRequiredSize)
				{
					#region Выполнить увеличение размера буфера.

					long lngBufferSizeNew;
					// Sizes are held in long so doubling a large length cannot overflow int before
					// the cap is applied.
					long lngBufferSizeOld = (long)iBuffer.Length;
					long lngBufferSizeRequired = (long)iRequiredSize;

					if (lngBufferSizeOld * 2 > lngBufferSizeRequired)
					{
						//Размер буфера был удвоен.

						lngBufferSizeNew = lngBufferSizeOld * 2;

						if (lngBufferSizeNew > (long)Int32.MaxValue)
						{
							lngBufferSizeNew = (long)Int32.MaxValue;
						}
						else
						{
							//Не требует произведения действий.
						}
					}
					else
					{
						//Требуемый размер буфера превышает удвоенный предыдущий размер.

						lngBufferSizeNew = lngBufferSizeRequired;
					}

					Array.Resize<byte>(ref iBuffer, (int)lngBufferSizeNew);

					#endregion//Выполнить увеличение размера буфера.
				}
			}
			catch (Exception hException)
			{
				hMethodException = hException;
			}
			CExceptionService.AfterBodyProcess(enErrorHandleType, hExsHandle, hMethodException, hMethodFinalizerException, hvaParameters, hMethodExceptionContainer);
		}//BufferSizeEnsure()

		#endregion//Внутренние механизмы чтения данных

		#endregion//Внутренние механизмы




		#region Механизмы

		/// <summary>
		/// Вызывается в процессе чтения данных из потока данных
		/// и в процессе копирования данных из одного потока в другой.
		/// </summary>
		/// <param name="iUserState">Пользовательский объект.</param>
		/// <param name="iLength">Ожидаемая длина данных. В случае копирования, данные просто накапливаются, и их общая длина известна только в конце процесса.</param>
		/// <param name="iComplete">Количество обработанных байт.</param>
		/// <param name="iFinished">=true - процесс завершен. </param>
		/// <param name="iException">Объект-исключение.</param>
		public delegate void StreamCopyProgressDelegate(object iUserState, int? iLength, int iComplete, bool iFinished, Exception iException);

		#endregion//Механизмы
	}//CStream
}//AIPortableService2
