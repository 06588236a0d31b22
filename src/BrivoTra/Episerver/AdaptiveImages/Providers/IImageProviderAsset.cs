/*
 * Read-only metadata of one provider image; Provider holds the source's Name, such as "unsplash".
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public interface IImageProviderAsset
    {
        string Id { get; }

        string Name { get; }

        int Width { get; }

        int Height { get; }

        string Provider { get; }

        string Description { get; }

        string Copyright { get; }

        /// <summary>
        /// URL of a preview image.
        /// </summary>
        string Thumbnail { get; }
    }
}
