/*
 * Internal deflate block progress states, plus public flush modes numbered from None at 0 to
 * Finish at 4.
 */
namespace Ionic.Zlib
{
    /// <summary>
    /// Internal, so only code in this assembly can use it.
    /// </summary>
    internal enum BlockState
    {
        NeedMore,
        BlockDone,
        FinishStarted,
        FinishDone
    }

    // Summary:
    //     Describes how to flush the current deflate operation.
    //
    // Remarks:
    //     The different FlushType values are useful when using a Deflate in a streaming
    //     application. 
    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        // Summary:
        //     Signals the end of the compression/decompression stream.
        Finish,
    }
}
