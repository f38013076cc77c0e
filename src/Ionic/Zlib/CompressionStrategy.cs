namespace Ionic.Zlib
{
    /// <summary>
    /// An enum to specify the compression strategy to use.
    /// </summary>
    /// 
    /// <remarks>
    /// 
    /// <para>
    /// The <c>Default</c> strategy is probably the best for normal data.
    /// </para>
    /// 
    /// <para>
    /// The <c>Filtered</c> or <c>HuffmanOnly</c> strategy is also
    /// ummm, useful in some cases.  You may wish to try these
    /// strategies just to see if it strategy results in a greatly
    /// improved compression.
    /// </para>
    /// 
    /// </remarks>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best for normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// For data produced by a filter (or predictor),
        /// Filtered compression uses more Huffman coding and less string matching,
        /// compared to the Default.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using the <c>HuffmanOnly</c> strategy, the deflate codec will use Huffman encoding
        /// only, and no string matching.
        /// </summary>
        HuffmanOnly = 2, // Z_HUFFMAN_ONLY
    }
}
