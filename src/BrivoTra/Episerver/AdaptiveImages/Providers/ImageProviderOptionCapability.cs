/*
 * Flags for what an option supports; Search, value 1, is the only one.
 */
using System;

namespace BrivoTra.Episerver.AdaptiveImages.Providers
{
    [Flags]
    public enum ImageProviderOptionCapability
    {
        Search = 1
    }
}
