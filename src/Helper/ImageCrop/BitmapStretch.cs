namespace Mobility.Helper.ImageCrop
{
    /// <summary>
    /// Bitmap stretch.
    /// Used somewhat like the Aspect property of Image
    /// </summary>
    public enum BitmapStretch
    {
        /// <summary>
        /// The none.
        /// </summary>
        None,

        /// <summary>
        /// The fill.
        /// </summary>
        Fill,

        /// <summary>
        /// The uniform.
        /// </summary>
        Uniform,

        /// <summary>
        /// The uniform to fill.
        /// </summary>
        UniformToFill,

        /// <summary>
        /// The aspect fit.
        /// </summary>
        AspectFit = Uniform,

        /// <summary>
        /// The aspect fill.
        /// </summary>
        AspectFill = UniformToFill
    }
}
