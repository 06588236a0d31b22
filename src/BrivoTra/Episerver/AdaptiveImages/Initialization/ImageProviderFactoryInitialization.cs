/*
 * At CMS startup, creates the shared provider factory that provider modules register with.
 */
using BrivoTra.Episerver.AdaptiveImages.Providers;
using EPiServer.Framework;
using EPiServer.Framework.Initialization;

namespace BrivoTra.Episerver.AdaptiveImages.Initialization
{
    [InitializableModule]
    public class ImageProviderFactoryInitialization : IInitializableModule
    {
        public void Initialize(InitializationEngine context)
        {
            ImageProviderFactory.Instance = new ImageProviderFactory();
        }

        public void Uninitialize(InitializationEngine context)
        {
        }
    }
}
