/*
 * Int-backed enums for the zlib code: compress or decompress mode, compression strategy, deflate
 * flavor, flush type, per-block state and stream flavor. ZlibStreamFlavor's values are not
 * zero-based, so casting 0, 1 or 2 to it lands on no member.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState : int
    {
        NeedMore = 0,
        BlockDone = 1,
        FinishStarted = 2,
        FinishDone = 3,
    }

    public enum CompressionMode : int
    {
        Compress = 0,
        Decompress = 1,
    }

    public enum CompressionStrategy : int
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }

    internal enum DeflateFlavor : int
    {
        Store = 0,
        Fast = 1,
        Slow = 2,
    }

    public enum FlushType : int
    {
        None = 0,
        Partial = 1,
        Sync = 2,
        Full = 3,
        Finish = 4,
    }

    internal enum ZlibStreamFlavor : int
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
