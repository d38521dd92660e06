namespace VALLAREX.Utils
{
    // <summary>
    // Result of the comparison between two images.
    // </summary>
    public enum ImageCompareResult
    {
        // <summary>
        // Images are the same.
        // </summary>
        CompareOk,
        // <summary>
        // Compared images are different.
        // </summary>
        PixelMismatch,
        // <summary>
        // Sizes of compared images are different.
        // </summary>
        SizeMismatch
    }
}
