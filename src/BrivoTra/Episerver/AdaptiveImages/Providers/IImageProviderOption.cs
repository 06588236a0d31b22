/*
 * One search variant a provider offers, such as an orientation; the page size may be left null.
 */
namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public interface IImageProviderOption
    {
        string Id { get; }

        string DisplayName { get; }

        ImageProviderOptionCapability Capabilities { get; }

        int? SearchResultPageSize { get; }
    }
}
