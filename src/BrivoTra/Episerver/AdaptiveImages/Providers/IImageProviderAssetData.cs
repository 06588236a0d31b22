/*
 * Raw bytes of a downloaded image together with their MIME type.
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public interface IImageProviderAssetData
    {
        byte[] Bytes { get; }

        string MimeType { get; }
    }
}
