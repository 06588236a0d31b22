/*
 * Does the CMS's part: runs the initialization modules in dependency order, takes the registered
 * Unsplash provider and runs one command on it: options, search, get or download.
 */
using System;
using System.IO;
using System.Linq;
using BrivoTra.Episerver.AdaptiveImages.Initialization;
using BrivoTra.Episerver.AdaptiveImages.Providers;
using BrivoTra.Episerver.AdaptiveImages.Unsplash;
using EPiServer.Framework.Initialization;

public static class Program
{
    /// <summary>
    /// Returns 0 when the command succeeds and 1 when anything throws, including a missing first
    /// argument, an unknown command or a failed request; only the exception message reaches stderr.
    /// </summary>
    public static int Main(string[] args)
    {
        try
        {
            var engine = new InitializationEngine();
            // Order matters: the first module creates ImageProviderFactory.Instance, which
            // GetProvider below reads, and running it again would replace that instance with an
            // empty factory.
            new ImageProviderFactoryInitialization().Initialize(engine);
            new UnsplashImageProviderInitialization().Initialize(engine);
            // GetProvider gives null for an unregistered name, so a missing registration shows up
            // as a NullReferenceException in any command but the usage error, reported by the
            // catch with exit code 1.
            var provider = ImageProviderFactory.Instance.GetProvider("unsplash");
            switch (args[0])
            {
                case "options":
                    Console.WriteLine($"{provider.Name} ({provider.DisplayName}): {provider.MetadataProperties}");
                    foreach (var option in provider.Options)
                    {
                        Console.WriteLine($"{option.Id}\t{option.DisplayName}\t{option.SearchResultPageSize}");
                    }
                    break;
                case "search":
                    // Without a page argument, null goes to Search and the provider picks the
                    // page; a non-number makes int.Parse throw.
                    var page = args.Length > 3 ? int.Parse(args[3]) : (int?)null;
                    // args[2] picks options by Id; an Id that matches none passes an empty
                    // sequence, not null.
                    foreach (var asset in provider.Search(args[1], provider.Options.Where(o => o.Id == args[2]), page))
                    {
                        Console.WriteLine($"{asset.Id}\t{asset.Width}x{asset.Height}\t{asset.Description}\t{asset.Copyright}\t{asset.Thumbnail}");
                    }
                    break;
                case "get":
                    var photo = provider.Get(args[1]);
                    Console.WriteLine($"Id: {photo.Id}\nName: {photo.Name}\nSize: {photo.Width}x{photo.Height}\nDescription: {photo.Description}\nCopyright: {photo.Copyright}\nProvider: {photo.Provider}");
                    break;
                case "download":
                    var data = provider.Download(args[1]);
                    // Any existing file at args[2] is overwritten.
                    File.WriteAllBytes(args[2], data.Bytes);
                    Console.WriteLine($"{data.Bytes.Length} bytes ({data.MimeType}) saved to {args[2]}");
                    break;
                default:
                    // Unknown commands end here and, through the catch, print this usage line with
                    // exit code 1.
                    throw new ArgumentException("Usage: options | search <keyword> <option id> [page] | get <id> | download <id> <file>");
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
