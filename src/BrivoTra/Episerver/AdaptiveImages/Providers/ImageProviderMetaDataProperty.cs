/*
 * Flags for the asset fields a provider can supply; Unsplash reports all four, 1|2|4|8 = 15.
 */
using System;

namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    [Flags]
    public enum ImageProviderMetaDataProperty
    {
        Description = 1,
        Name = 2,
        Size = 4,
        Copyright = 8
    }
}
