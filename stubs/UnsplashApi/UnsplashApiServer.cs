/*
 * Stand-in for the Unsplash web API, which can't be reached from here: answers the provider's calls
 * on a loopback port from data/photos.json and the JPEGs beside it, for the one key it accepts.
 * Start: UnsplashApi.exe PORT KEY
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UnsplashApi
{
    public class UnsplashApiServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;
        private readonly string _key;
        private readonly string _dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private readonly JArray _photos;

        public UnsplashApiServer(int port, string key)
        {
            this._baseUrl = $"http://127.0.0.1:{port}/";
            this._key = key;
            this._photos = JArray.Parse(File.ReadAllText(Path.Combine(this._dataPath, "photos.json")));
            this._listener.Prefixes.Add(this._baseUrl);
            this._listener.Start();
            Task.Run(this.Serve);
        }

        public static void Main(string[] args)
        {
            new UnsplashApiServer(int.Parse(args[0]), args[1]);
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/ ; Ctrl+C stops");
            Thread.Sleep(Timeout.Infinite);
        }

        private async Task Serve()
        {
            while (true)
            {
                var context = await this._listener.GetContextAsync();
                using (var response = context.Response)
                {
                    this.Answer(context.Request, response);
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            // The stub accepts only its single configured key and answers 401 to any other, as the
            // real API does for an invalid key.
            if (request.Headers["Authorization"] != "Client-ID " + this._key)
            {
                response.StatusCode = 401;
                return;
            }
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            var photo = path.Length > 1 ? this._photos.FirstOrDefault(p => (string)p["id"] == path[1]) : null;
            if (path[0] == "search" && path.Length == 2 && path[1] == "photos")
            {
                Send(response, this.Search(request));
            }
            else if (photo == null)
            {
                response.StatusCode = 404;
            }
            else if (path[0] == "files" && path.Length == 2)
            {
                // The files route stands in for Unsplash's separate image host; the real API has
                // no such path.
                var bytes = File.ReadAllBytes(Path.Combine(this._dataPath, path[1] + ".jpg"));
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else if (path[0] == "photos" && path.Length == 2)
            {
                Send(response, this.ToJson(photo));
            }
            else if (path[0] == "photos" && path.Length == 3 && path[2] == "download")
            {
                Send(response, new JObject { ["url"] = this.FileUrl(photo) });
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private JObject Search(HttpListenerRequest request)
        {
            var query = request.QueryString;
            var keyword = query["query"] ?? "";
            var orientation = query["orientation"];
            // per_page is not capped here, while the real API limits it to 30.
            var perPage = int.Parse(query["per_page"] ?? "10");
            var page = int.Parse(query["page"] ?? "1");
            var found = this._photos.Where(p =>
                ((string)p["description"] ?? "").IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0
                && (orientation == null || orientation == Orientation((int)p["width"], (int)p["height"]))).ToList();
            return new JObject
            {
                ["total"] = found.Count,
                ["total_pages"] = (found.Count + perPage - 1) / perPage,
                ["results"] = new JArray(found.Skip((page - 1) * perPage).Take(perPage).Select(this.ToJson))
            };
        }

        private static string Orientation(int width, int height)
        {
            return width > height ? "landscape" : width < height ? "portrait" : "squarish";
        }

        private JToken ToJson(JToken photo)
        {
            var json = (JObject)photo.DeepClone();
            // Only a thumb URL is set; the real API also gives raw, full, regular and small.
            json["urls"] = new JObject { ["thumb"] = this.FileUrl(photo) };
            return json;
        }

        private string FileUrl(JToken photo)
        {
            return this._baseUrl + "files/" + photo["id"];
        }

        private static void Send(HttpListenerResponse response, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString());
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
