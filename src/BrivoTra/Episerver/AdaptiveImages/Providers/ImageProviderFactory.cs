/*
 * Holds the registered image providers by Name; registering a Name again replaces its provider.
 */
using System.Collections.Generic;

namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    public class ImageProviderFactory
    {
        private readonly Dictionary<string, IImageProvider> _providers = new Dictionary<string, IImageProvider>();

        /// <summary>
        /// Created by ImageProviderFactoryInitialization.
        /// </summary>
        public static ImageProviderFactory Instance { get; internal set; }

        public void Register(IImageProvider provider)
        {
            this._providers[provider.Name] = provider;
        }

        public IImageProvider GetProvider(string name)
        {
            IImageProvider provider;
            return this._providers.TryGetValue(name, out provider) ? provider : null;
        }
    }
}
