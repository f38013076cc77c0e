namespace Ionic.Zlib
{
    /// <summary>
    /// The framing format of a compressed stream.
    /// </summary>
    internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }
}
