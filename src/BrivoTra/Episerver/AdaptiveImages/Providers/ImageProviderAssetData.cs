/*
 * Settable IImageProviderAssetData; Bytes stays null until something fills it.
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public class ImageProviderAssetData : IImageProviderAssetData
    {
        public byte[] Bytes { get; set; }

        public string MimeType { get; set; }
    }
}
