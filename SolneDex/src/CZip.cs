/*
 * Compresses and decompresses GZIP data, either between byte arrays or between streams supplied by
 * the caller. The byte-array methods wrap input and output in MemoryStreams and pass them to the
 * same private stream methods that the public stream overloads call directly. All GZIP work
 * therefore happens in InternalDataCompress and InternalDataDecompress, which create a GZipStream
 * that leaves the underlying stream open and dispose it in finally. Each method uses the
 * CExceptionService frame: BeforeBodyProcess runs first, body errors are captured, and then
 * cleanup runs with AfterFinalizerProcess, or AfterBodyProcess where there is nothing to dispose.
 */
using System;
using GalroRio;
using System.IO;
using System.IO.Compression;

namespace SolneDex
{
    /// <summary>
    /// Класс для работы с
    /// файлами ZIP архивов
    /// </summary>
    public static class CZip
    {
        /// <summary>
        /// Сжимает данные с помощью GZIP
        /// </summary>
        /// <param name="iSource">Массив, который нужно сжать</param>
        /// <param name="iOptimizeForSpeed">True - оптимизация для скорости работы, False - оптимизация для размера</param>
        /// <returns>Массив сжатых данных</returns>
        public static byte[] DataCompress(byte[] iSource, bool iOptimizeForSpeed)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iSource", iSource}, {"iOptimizeForSpeed", iOptimizeForSpeed}};
            Exception LFinalException = null;

            CException LBodyException = null;
            CException LBodyCustomException = null;
            byte[] LRetValue = null;
            MemoryStream LMemoryStream = null;
            MemoryStream LMemoryStreamZip = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, typeof (CZip),
                    "DataCompress(System.Byte[], System.Boolean)",
                    out LBodyCustomException);

                // The input array is wrapped rather than copied; a null array makes this
                // constructor throw, and the catch then wraps that error through
                // MethodExceptionCreate.
                LMemoryStream = new MemoryStream(iSource);
                LMemoryStreamZip = new MemoryStream();
                // By the time this returns, the helper's finally has disposed the GZipStream,
                // which flushes the last compressed block and the GZIP trailer. ToArray below
                // therefore sees complete output.
                InternalDataCompress(LMemoryStream, LMemoryStreamZip, iOptimizeForSpeed);
                // ToArray copies only the bytes written, not the stream's whole internal buffer.
                LRetValue = LMemoryStreamZip.ToArray();
            }
            catch (Exception ex)
            {
                // Body errors are wrapped as a method exception before cleanup, and LRetValue
                // stays null.
                LBodyException = CExceptionService.MethodExceptionCreate(LExceptionHandle, ex);
            }
            finally
            {
                try
                {
                    // Disposal runs after a composite exception is opened here. Its result
                    // replaces LBodyCustomException, a disposal error is kept in LFinalException,
                    // and both go to AfterFinalizerProcess.
                    LBodyCustomException = CExceptionService.CompositeExceptionOpen();
                    CExceptionService.ObjectDispose(LMemoryStreamZip, true);
                    CExceptionService.ObjectDispose(LMemoryStream, true);
                }
                catch (Exception ex)
                {
                    LFinalException = ex;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle,
                    LBodyException, LBodyCustomException, LFinalException, LInParams);
            }

            return LRetValue;
        }

        /// <summary>
        /// Сжимает данные из потока и записывает в другой поток с помощью GZIP
        /// </summary>
        /// <param name="iSource">Поток данных, который нужно сжать</param>
        /// <param name="iTarget">Поток данных, в который записать сжатые данные</param>
        /// <param name="iOptimizeForSpeed">True - оптимизация для скорости работы, False - оптимизация для размера</param>
        public static void DataCompress(Stream iSource, Stream iTarget, bool iOptimizeForSpeed)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams =
            {{"iSource", iSource}, {"iTarget", iTarget}, {"iOptimizeForSpeed", iOptimizeForSpeed}};
            CException LFinalException = null;

            Exception LBodyException = null;
            CException LBodyCustomException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, typeof (CZip),
                    "DataCompress(System.IO.Stream, System.IO.Stream, System.Boolean)",
                    out LBodyCustomException);

                // Both streams stay the caller's and remain open; copying starts at iSource's
                // current position and writes at iTarget's current position.
                InternalDataCompress(iSource, iTarget, iOptimizeForSpeed);
            }
            catch (Exception ex)
            {
                // Unlike the byte-array overloads, this overload passes the raw exception on
                // without wrapping it in MethodExceptionCreate.
                LBodyException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, LBodyException,
                LBodyCustomException, LInParams, LFinalException);
        }

        private static void InternalDataCompress(Stream iSource, Stream iTarget, bool iOptimizeForSpeed)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams =
            {{"iSource", iSource}, {"iTarget", iTarget}, {"iOptimizeForSpeed", iOptimizeForSpeed}};
            Exception LFinalException = null;

            CException LBodyException = null;
            CException LBodyCustomException = null;
            GZipStream LGZipStream = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle, typeof (CZip),
                    "InternalDataCompress(System.IO.Stream, System.IO.Stream, System.Boolean)",
                    out LBodyCustomException);

                // Optimal is the default; iOptimizeForSpeed set to true switches to Fastest, which
                // trades output size for speed.
                var LCompressionLevel = CompressionLevel.Optimal;
                if (iOptimizeForSpeed)
                    LCompressionLevel = CompressionLevel.Fastest;
                // With leaveOpen set to true, disposing the GZipStream writes its trailer but does
                // not close iTarget, which the callers still read afterwards.
                LGZipStream = new GZipStream(iTarget, LCompressionLevel, true);
                // копируем сжимаемый массив в сжимающий поток
                iSource.CopyTo(LGZipStream);
            }
            catch (Exception ex)
            {
                LBodyException = CExceptionService.MethodExceptionCreate(LExceptionHandle, ex);
            }
            finally
            {
                try
                {
                    LBodyCustomException = CExceptionService.CompositeExceptionOpen();
                    // This disposal runs even after a copy error, and it is what completes the
                    // GZIP output; before it, the final block is not yet written to iTarget.
                    CExceptionService.ObjectDispose(LGZipStream, true);
                }
                catch (Exception ex)
                {
                    LFinalException = ex;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle,
                    LBodyException, LBodyCustomException, LFinalException, LInParams);
            }
        }

        /// <summary>
        /// Разжимает данные с помощью GZIP
        /// </summary>
        /// <param name="iSource">Массив данных, который нужно разжать</param>
        /// <returns>Массив разжатых данных</returns>
        public static byte[] DataDecompress(byte[] iSource)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iSource", iSource}};
            Exception LFinalException = null;

            CException LBodyException = null;
            CException LBodyCustomException = null;
            byte[] LRetValue = null;
            MemoryStream LMemoryStream = null;
            MemoryStream LMemoryStreamZip = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, typeof (CZip),
                    "DataDecompress(System.Byte[])",
                    out LBodyCustomException);

                // Mirrors DataCompress: compressed bytes are read from one MemoryStream,
                // decompressed bytes collect in another, and ToArray copies them out.
                LMemoryStream = new MemoryStream(iSource);
                LMemoryStreamZip = new MemoryStream();
                InternalDataDecompress(LMemoryStream, LMemoryStreamZip);
                LRetValue = LMemoryStreamZip.ToArray();
            }
            catch (Exception ex)
            {
                // Data that is not valid GZIP makes the read inside the helper fail; if that error
                // surfaces here, it is wrapped and LRetValue stays null.
                LBodyException = CExceptionService.MethodExceptionCreate(LExceptionHandle, ex);
            }
            finally
            {
                try
                {
                    LBodyCustomException = CExceptionService.CompositeExceptionOpen();
                    CExceptionService.ObjectDispose(LMemoryStreamZip, true);
                    CExceptionService.ObjectDispose(LMemoryStream, true);
                }
                catch (Exception ex)
                {
                    LFinalException = ex;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle,
                    LBodyException, LBodyCustomException, LFinalException, LInParams);
            }

            return LRetValue;
        }

        /// <summary>
        /// Разжимает данные из потока и записывает в другой поток с помощью GZIP
        /// </summary>
        /// <param name="iSource">Поток данных, который нужно разжать</param>
        /// <param name="iTarget">Поток данных, в который записать разжатые данные</param>
        public static void DataDecompress(Stream iSource, Stream iTarget)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iSource", iSource}, {"iTarget", iTarget}};
            CException LFinalException = null;

            Exception LBodyException = null;
            CException LBodyCustomException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, typeof (CZip),
                    "DataDecompress(System.IO.Stream, System.IO.Stream)",
                    out LBodyCustomException);

                // Decompression starts at iSource's current position; both streams stay open and
                // remain the caller's.
                InternalDataDecompress(iSource, iTarget);
            }
            catch (Exception ex)
            {
                LBodyException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, LBodyException,
                LBodyCustomException, LInParams, LFinalException);
        }

        private static void InternalDataDecompress(Stream iSource, Stream iTarget)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iSource", iSource}, {"iTarget", iTarget}};
            Exception LFinalException = null;

            CException LBodyException = null;
            CException LBodyCustomException = null;
            GZipStream LGZipStream = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle, typeof (CZip),
                    "InternalDataDecompress(System.IO.Stream, System.IO.Stream)",
                    out LBodyCustomException);

                // With leaveOpen set to true, iSource stays usable after the GZipStream is
                // disposed in finally.
                LGZipStream = new GZipStream(iSource, CompressionMode.Decompress, true);
                // копируем разжатые данные в пустой массив
                LGZipStream.CopyTo(iTarget);
            }
            catch (Exception ex)
            {
                LBodyException = CExceptionService.MethodExceptionCreate(LExceptionHandle, ex);
            }
            finally
            {
                try
                {
                    LBodyCustomException = CExceptionService.CompositeExceptionOpen();
                    // Only the GZipStream is disposed here; iSource and iTarget belong to the
                    // caller.
                    CExceptionService.ObjectDispose(LGZipStream, true);
                }
                catch (Exception ex)
                {
                    LFinalException = ex;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle,
                    LBodyException, LBodyCustomException, LFinalException, LInParams);
            }
        }
    }
}
