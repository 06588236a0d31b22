/*
 * Connects the image library to the Unsplash REST API using the key given at construction. Each
 * public call builds its own HttpClient, sends GET requests, blocks on them synchronously and
 * reads the JSON reply as dynamic objects. Search turns a keyword and the last chosen orientation
 * option into a query and maps each result to an asset with a thumbnail and a credit line. Get
 * fetches one photo's details, and Download first asks the API for a file URL and then fetches the
 * bytes from it. Update and Upload throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using BrivoTra.Episerver.AdaptiveImages.Configuration;
using BrivoTra.Episerver.AdaptiveImages.Helpers;
using BrivoTra.Episerver.AdaptiveImages.Providers;
using Newtonsoft.Json.Linq;

namespace BrivoTra.Episerver.AdaptiveImages.Unsplash
{
    public class UnsplashImageProvider : IImageProvider
    {
        /// <summary>
        /// Sent as the Client-ID authorization on every request; set only by the constructor.
        /// </summary>
        private readonly string _apiKey = "";

        public UnsplashImageProvider(string apiKey)
        {
            // Null, empty and whitespace-only keys are all rejected here, each with an
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(apiKey))
            {
                throw new ArgumentNullException("apiKey", "API key not specified");
            }
            this._apiKey = apiKey;
        }

        #region IReadableImageProvider

        /// <summary>
        /// Also used as the Provider value on every asset and inside the not-supported messages.
        /// </summary>
        public string Name
        {
            get { return "unsplash"; }
        }

        public string DisplayName
        {
            get { return "Unsplash"; }
        }

        public ImageProviderMetaDataProperty MetadataProperties
        {

            get { return ImageProviderMetaDataProperty.Description | ImageProviderMetaDataProperty.Name | ImageProviderMetaDataProperty.Size | ImageProviderMetaDataProperty.Copyright; }
        }

        /// <summary>
        /// A new array is built on each read. Search sends the chosen Id as the orientation filter,
        /// except "all", which sends no filter. Each option fixes the page size at 10.
        /// </summary>
        public IList<IImageProviderOption> Options
        {
            get
            {
                return new[]
                {
                    new ImageProviderOption
                    {
                        Id = "all",
                        DisplayName = "Any proportions",
                        Capabilities = ImageProviderOptionCapability.Search,
                        SearchResultPageSize = 10
                    },
                    new ImageProviderOption
                    {
                        Id = "landscape",
                        DisplayName = "Landscape",
                        Capabilities = ImageProviderOptionCapability.Search,
                        SearchResultPageSize = 10
                    },
                    new ImageProviderOption
                    {
                        Id = "portrait",
                        DisplayName = "Portrait",
                        Capabilities = ImageProviderOptionCapability.Search,
                        SearchResultPageSize = 10
                    },
                    new ImageProviderOption
                    {
                        Id = "squarish",
                        DisplayName = "Squarish",
                        Capabilities = ImageProviderOptionCapability.Search,
                        SearchResultPageSize = 10
                    }
                };
            }
        }

        public IImageProviderAssetData Download(string id)
        {
            using (var client = CreateClient())
            {
                // The first reply only gives the address of the file in its url field. The second
                // request reuses the same client, so it also carries the Authorization header. The
                // MIME type is fixed regardless of the file returned.
                var resStr = AsyncUtil.RunSync(() => client.GetStringAsync($"/photos/{id}/download"));
                dynamic resObject = JToken.Parse(resStr);
                var url = resObject.url;
                // The cast turns the dynamic value into a string so that the string overload of
                // GetByteArrayAsync is called.
                byte[] result = AsyncUtil.RunSync(() => client.GetByteArrayAsync((string)url));
                return new ImageProviderAssetData
                {
                    Bytes = result,
                    MimeType = "image/jpg"
                };
            }
        }

        public IImageProviderAsset Get(string id)
        {
            using (var client = CreateClient())
            {
                // Unlike search results, the credit here links the photo's own page (links.html)
                // rather than the photographer's profile, and no Thumbnail is set.
                var resStr = AsyncUtil.RunSync(() => client.GetStringAsync($"/photos/{id}"));
                dynamic image = JToken.Parse(resStr);

                return new ImageProviderAsset
                {
                    Id = image.id.ToString(),
                    Name = image.id,
                    Width = image.width,
                    Height = image.height,
                    Provider = Name,
                    Description = image.description,
                    Copyright = $"Photo by {image.user.name} ({image.user.name} on Unsplash): {image.links.html}?utm_source=episerver_adaptive_images&utm_medium=referral"
                };
            }
        }
        
        private ImageProviderAsset DeserializeImage(dynamic image)
        {
            return new ImageProviderAsset
            {
                Id = image.id.ToString(),
                Name = image.id,
                Width = image.width,
                Height = image.height,
                Provider = Name,
                Description = image.description,
                Copyright = $"Photo by {image.user.name} ({image.user.name} on Unsplash): {image.user.links.html}?utm_source=episerver_adaptive_images&utm_medium=referral",
                Thumbnail = image.urls.thumb
            };
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until enumeration starts, not even the option
        /// check or the request. The client is disposed when enumeration ends or the enumerator is
        /// disposed.
        /// </summary>
        public IEnumerable<IImageProviderAsset> Search(string criteria, IEnumerable<IImageProviderOption> options = null, int? searchResultPage = null)
        {
            // A blank keyword yields an empty sequence without contacting the API.
            if (string.IsNullOrWhiteSpace(criteria))
            {
                yield break;
            }

            // When several options are passed, only the last one counts.
            var imageOption = options?.LastOrDefault();
            if (imageOption == null)
            {
                throw new ArgumentNullException("No provider option specified");
            }

            using (var client = CreateClient())
            {
                // Example: "cat" with the landscape option and page 2 gives
                // "/search/photos?query=cat&orientation=landscape&per_page=10&page=2".
                string url = $"/search/photos?query={Uri.EscapeDataString(criteria)}";
                if (imageOption.Id != "all")
                {
                    url += "&orientation=" + imageOption.Id;
                }
                // The add-on-wide maximum applies only when an option has no page size of its own.
                var size = imageOption.SearchResultPageSize ?? AddonSettings.MaxSearchResultSize; 
                url += $"&per_page={size}";
                if (searchResultPage.HasValue)
                {
                    url += $"&page={searchResultPage}";
                }

                var resStr = AsyncUtil.RunSync(() => client.GetStringAsync(url));
                dynamic resObject = JToken.Parse(resStr);
                var images = resObject.results;

                // Results are mapped and yielded one at a time as the caller enumerates.
                foreach (dynamic image in images)
                {
                    yield return DeserializeImage(image);
                }
            }
        }

        public IImageProviderAsset Update(IImageProviderAsset metadata, IEnumerable<IImageProviderOption> options = null)
        {
            // Editing is refused, so the message reads "Not supported by image provider
            // 'unsplash'".
            throw new NotSupportedException("Not supported by image provider '" + Name + "'");
        }

        public IImageProviderAsset Upload(IImageProviderAsset metadata, IImageProviderAssetData payload, IEnumerable<IImageProviderOption> options = null)
        {
            throw new NotSupportedException("Not supported by image provider '" + Name + "'");
        }

        #endregion

        #region Private helper methods

        private HttpClient CreateClient()
        {
            // ServicePointManager settings are process-wide; OR-ing adds TLS 1.2 without turning
            // off protocols that are already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            // Request paths begin with "/", so they resolve against the API host root. Callers own
            // the returned client and dispose it through their using blocks.
            return new HttpClient
            {
                BaseAddress = new Uri(ConfigurationManager.AppSettings["Unsplash:ApiUrl"] ?? "https://api.unsplash.com"),
                DefaultRequestHeaders = { { "Authorization", "Client-ID " + _apiKey } }
            };
        }

        #endregion
    }
}
