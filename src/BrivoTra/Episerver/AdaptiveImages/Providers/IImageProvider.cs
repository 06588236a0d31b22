/*
 * Contract for an image source: its identity, the metadata and options it supports, then fetching,
 * downloading and searching assets, plus update and upload, which a provider may refuse.
 */
using System.Collections.Generic;

namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public interface IImageProvider
    {
        string Name { get; }

        string DisplayName { get; }

        ImageProviderMetaDataProperty MetadataProperties { get; }

        IList<IImageProviderOption> Options { get; }

        IImageProviderAssetData Download(string id);

        IImageProviderAsset Get(string id);

        /// <summary>
        /// Both options and page may be left out; Program passes null for the page when none is
        /// given.
        /// </summary>
        IEnumerable<IImageProviderAsset> Search(string criteria, IEnumerable<IImageProviderOption> options = null, int? searchResultPage = null);

        IImageProviderAsset Update(IImageProviderAsset metadata, IEnumerable<IImageProviderOption> options = null);

        IImageProviderAsset Upload(IImageProviderAsset metadata, IImageProviderAssetData payload, IEnumerable<IImageProviderOption> options = null);
    }
}
