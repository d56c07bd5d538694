/*
 * Message carrying an IExceptionHandle and the CException that occurred.
 */
namespace GalroRio
{
    internal class SOnErrorOccurredMessage
    {
        public IExceptionHandle TerminatedObject;

        public CException OccurredException;
    }
}
