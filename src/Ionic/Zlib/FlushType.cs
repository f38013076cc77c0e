namespace Ionic.Zlib
{
    /// <summary>
    /// The disposition of the Flush operation.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// No flush at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// Partial Flush.
        /// </summary>
        Partial = 1,

        /// <summary>
        /// Z_SYNC_FLUSH requests that inflate() flush as much output as possible.
        /// </summary>
        Sync = 2,

        /// <summary>
        /// Full Flush.
        /// </summary>
        Full = 3,
        /// <summary>
        /// Z_FINISH requests that inflate flush as much output as possible,
        /// and return Z_STREAM_END if there is enough space.
        /// If it returns with Z_OK or Z_BUF_ERROR, this function must be called
        /// again with Z_FINISH, and with more space in the output buffer.
        /// </summary>
        Finish = 4,

    }
}
