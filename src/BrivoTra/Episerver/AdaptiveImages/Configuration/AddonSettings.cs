namespace BrivoTra.Episerver.AdaptiveImages.Configuration
{
    public static class AddonSettings
    {
        /// <summary>
        /// Page size for options that set none; 30 is the Unsplash API's page maximum.
        /// </summary>
        public static int MaxSearchResultSize = 30;
    }
}
