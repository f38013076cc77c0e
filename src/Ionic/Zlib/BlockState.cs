namespace Ionic.Zlib
{
    /// <summary>
    /// Describes the state of the current block while deflating.
    /// </summary>
    internal enum BlockState
    {
        /// <summary>
        /// This state indicates more work needs to be done.
        /// </summary>
        NeedMore = 0,

        /// <summary>
        /// This state indicates that a block is done.
        /// </summary>
        BlockDone,

        /// <summary>
        /// This state indicates that the Finish has started. 
        /// </summary>
        FinishStarted, // finish started, need only more output at next deflate

        /// <summary>
        /// This state indicates that the Finish is done.
        /// </summary>
        FinishDone // finish done, accept no more input or output.
    }
}
