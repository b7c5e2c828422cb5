namespace Mobility.Helper.ImageCrop
{
    /// <summary>
    /// Bitmap alignment.
    /// </summary>
    public enum BitmapAlignment
    {
        /// <summary>
        /// The start.
        /// </summary>
        Start,

        /// <summary>
        /// The center.
        /// </summary>
        Center,

        /// <summary>
        /// The end.
        /// </summary>
        End
    }
}
