/*
 * Checks the Unsplash provider against the local stub server: registration and description,
 * refused writes, argument checks, keyword, orientation and page filtering, fetch, download and a
 * rejected key. The provider is built through the same two initialization modules as Program, and
 * the stub's data files decide the expected ids and texts.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using BrivoTra.Episerver.AdaptiveImages.Initialization;
using BrivoTra.Episerver.AdaptiveImages.Providers;
using BrivoTra.Episerver.AdaptiveImages.Unsplash;
using EPiServer.Framework.Initialization;
using UnsplashApi;
using Xunit;

public class UnsplashImageProviderTests
{
    private static readonly UnsplashApiServer Server = new UnsplashApiServer(
        new Uri(ConfigurationManager.AppSettings["Unsplash:ApiUrl"]).Port, ConfigurationManager.AppSettings["Unsplash:ApiKey"]);

    private readonly IImageProvider _provider;

    /// <summary>
    /// xUnit creates a new instance for each test, so each test reruns both modules and gets a
    /// freshly registered provider.
    /// </summary>
    public UnsplashImageProviderTests()
    {
        var engine = new InitializationEngine();
        new ImageProviderFactoryInitialization().Initialize(engine);
        new UnsplashImageProviderInitialization().Initialize(engine);
        _provider = ImageProviderFactory.Instance.GetProvider("unsplash");
    }

    [Fact]
    public void Registers_and_describes_the_provider()
    {
        Assert.IsType<UnsplashImageProvider>(_provider);
        Assert.Equal("Unsplash", _provider.DisplayName);
        Assert.Equal(ImageProviderMetaDataProperty.Description | ImageProviderMetaDataProperty.Name | ImageProviderMetaDataProperty.Size | ImageProviderMetaDataProperty.Copyright, _provider.MetadataProperties);
        Assert.Equal(new[] { "all", "landscape", "portrait", "squarish" }, _provider.Options.Select(o => o.Id));
        Assert.All(_provider.Options, o => Assert.Equal(ImageProviderOptionCapability.Search, o.Capabilities));
    }

    [Fact]
    public void Refuses_update_and_upload()
    {
        var asset = new ImageProviderAsset();
        Assert.Contains("'unsplash'", Assert.Throws<NotSupportedException>(() => _provider.Update(asset)).Message);
        Assert.Contains("'unsplash'", Assert.Throws<NotSupportedException>(() => _provider.Upload(asset, new ImageProviderAssetData())).Message);
    }

    [Fact]
    public void Refuses_blank_key_and_searches_without_keyword_or_option()
    {
        // A whitespace key fails in the constructor and a blank keyword returns nothing, while
        // leaving out options fails only once the lazy search is enumerated.
        Assert.Throws<ArgumentNullException>(() => new UnsplashImageProvider(" "));
        Assert.Empty(_provider.Search(" ", _provider.Options));
        var search = _provider.Search("forest");
        Assert.Throws<ArgumentNullException>(() => search.ToList());
    }

    [Fact]
    public void Searches_by_keyword_orientation_and_page()
    {
        var landscape = _provider.Options.Where(o => o.Id == "landscape");
        // The keyword matches without regard to case, and the orientation filter keeps the two
        // landscape forest photos in data order.
        Assert.Equal(new[] { "Fm2sT7aQ", "Vb1pN8yU" }, _provider.Search("FOREST", landscape).Select(a => a.Id));
        // With one result per page, page 2 holds the second match above, Vb1pN8yU, as the
        // Thumbnail check confirms.
        var onePerPage = new[] { new ImageProviderOption { Id = "landscape", SearchResultPageSize = 1 } };
        var secondPage = _provider.Search("forest", onePerPage, 2).Single();
        Assert.Equal("Misty forest road", secondPage.Description);
        Assert.Equal("unsplash", secondPage.Provider);
        Assert.Contains("Ben Okafor", secondPage.Copyright);
        Assert.Contains("https://unsplash.com/@benokafor?", secondPage.Copyright);
        Assert.EndsWith("/files/Vb1pN8yU", secondPage.Thumbnail);
    }

    [Fact]
    public void Gets_a_photo()
    {
        var photo = _provider.Get("Qw8vB3nR");
        // Name equals the photo id here, and the 800x1200 size comes straight from the stub data.
        Assert.Equal(new object[] { "Qw8vB3nR", 800, 1200, "Pine forest at dawn" }, new object[] { photo.Name, photo.Width, photo.Height, photo.Description });
        Assert.Contains("https://unsplash.com/photos/Qw8vB3nR?utm_source=", photo.Copyright);
    }

    [Fact]
    public void Downloads_a_photo_file()
    {
        var data = _provider.Download("Lz5cH9dE");
        // Byte equality with the JPEG the stub serves shows the download arrives unchanged.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Lz5cH9dE.jpg")), data.Bytes);
        Assert.Equal("image/jpg", data.MimeType);
    }

    [Fact]
    public void Wrong_key_fails_the_request()
    {
        // The stub answers 401 to any other key, which the provider surfaces as
        // HttpRequestException.
        Assert.Throws<HttpRequestException>(() => new UnsplashImageProvider("wrong-key").Get("Qw8vB3nR"));
    }
}
