// A stand-in for the game's server: listens on 127.0.0.1 and hands each call to the API, the platform or the file side.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Usage: GameServer [--port 8080] [--data folder]. POST /platform/api|internal is the native
    /// platform (JSON-RPC), any other POST an API path; GET serves the download lists and files.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string data = Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            var files = new Files(data);
            var api = new Api(new Schema(Path.Combine(data, "answers.tsv")), files);
            var platform = new Platform(api);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ (data: " + data + ")");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => serve(context, api, platform, files));
            }
        }

        private static void serve(HttpListenerContext context, Api api, Platform platform, Files files)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string path = request.Url.AbsolutePath.Trim('/');
            try
            {
                byte[] body;
                if (request.HttpMethod == "POST")
                {
                    string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    if (path.Contains("platform/"))
                    {
                        // HttpListener drops an idle connection after 15 s, racing the platform client's next call on it: each call gets its own
                        response.KeepAlive = false;
                        response.ContentType = "application/json";
                        body = Encoding.UTF8.GetBytes(platform.Call(text));
                    }
                    else
                    {
                        response.ContentType = "text/plain";
                        body = Encoding.UTF8.GetBytes(api.Call(path, text, request.Headers, response.Headers));
                    }
                }
                else
                {
                    body = files.Get(path);
                    response.ContentType = path.EndsWith(".html") || path.Contains("webview") && !Path.HasExtension(path) ? "text/html; charset=utf-8" : "application/octet-stream";
                    if (body == null)
                    {
                        response.StatusCode = 404;
                        body = new byte[0];
                    }
                }
                Console.WriteLine(request.HttpMethod + " /" + path + " -> " + response.StatusCode + " (" + body.Length + " bytes)");
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine(request.HttpMethod + " /" + path + " failed: " + e);
                response.StatusCode = 500;
            }
            response.Close();
        }
    }
}
