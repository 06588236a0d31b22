/*
 * Settable IImageProviderOption; the tests build one with only Id and SearchResultPageSize to ask
 * for one result per page.
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public class ImageProviderOption : IImageProviderOption
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public ImageProviderOptionCapability Capabilities { get; set; }

        public int? SearchResultPageSize { get; set; }
    }
}
