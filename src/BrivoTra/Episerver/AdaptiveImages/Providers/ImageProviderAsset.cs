/*
 * Settable IImageProviderAsset that providers fill field by field; the tests pass an empty one to
 * Update.
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public class ImageProviderAsset : IImageProviderAsset
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Width and Height stay 0 until set.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        public string Provider { get; set; }

        public string Description { get; set; }

        public string Copyright { get; set; }

        public string Thumbnail { get; set; }
    }
}
