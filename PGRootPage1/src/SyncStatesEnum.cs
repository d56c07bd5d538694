/*
 * Declares four internal enum states, numbered zero through three in order.
 */
namespace PGRootPage1
{
    internal enum SyncStatesEnum
    {
        /// <summary>
        /// Being first, this is the enum's default value.
        /// </summary>
        None,
        Idle,
        InProcess,
        Error,
    };
}
