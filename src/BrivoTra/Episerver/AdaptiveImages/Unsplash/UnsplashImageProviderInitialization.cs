/*
 * At CMS startup, registers an Unsplash image provider with the shared provider factory, giving it
 * the configured access key or the built-in constant.
 */
using System.Configuration;
using System.Linq;
using EPiServer.Framework;
using EPiServer.Framework.Initialization;
using BrivoTra.Episerver.AdaptiveImages.Initialization;
using BrivoTra.Episerver.AdaptiveImages.Providers;

namespace BrivoTra.Episerver.AdaptiveImages.Unsplash
{
    /// <summary>
    /// The ModuleDependency attribute makes this module initialize after
    /// ImageProviderFactoryInitialization.
    /// </summary>
    [InitializableModule]
    [ModuleDependency(typeof(ImageProviderFactoryInitialization))]
    public class UnsplashImageProviderInitialization : IInitializableModule
    {
        private const string DEFAULT_API_KEY = "YOUR_UNSPLASH_ACCESS_KEY";

        public void Initialize(InitializationEngine context)
        {
            // The branch depends on whether the key is present, not on its value, and the name
            // match is case-sensitive.
            if (ConfigurationManager.AppSettings.AllKeys.Any(x => x == "Unsplash:ApiKey"))
            {
                ImageProviderFactory.Instance.Register(new UnsplashImageProvider(ConfigurationManager.AppSettings["Unsplash:ApiKey"]));
            }
            else
            {
                ImageProviderFactory.Instance.Register(new UnsplashImageProvider(DEFAULT_API_KEY));
            }
        }

        /// <summary>
        /// Nothing is unregistered at shutdown.
        /// </summary>
        public void Uninitialize(InitializationEngine context)
        {
        }
    }
}
