/*
 * The direction of a zlib stream and three compression strategies, with Default at 0.
 */
namespace Ionic.Zlib
{
    // Summary:
    //     The compression mode used in a ZLIB stream.
    public enum CompressionMode
    {
        Compress,
        Decompress
    }

    public enum CompressionStrategy
    {
        Default,
        Filtered,
        HuffmanOnly
    }
}
