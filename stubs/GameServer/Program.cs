// Plain stand-in for the game's HTTP servers (login, center, pay and game servers), which are not rebuilt.
// It keeps no player state: it listens on 127.0.0.1 and answers each request with the reply file named after
// the request's path (replies/<Controller>/<action>.json), in the game's protocol: the body is base64 of gzip of
// {"ret":"1000","data":<file>,"timestamp":<unix seconds now>}. A file that holds a whole {"ret":..,"data":..}
// is sent with its own ret (refused purchases).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public static class GameServer
{
    // Usage: GameServer <port> [replies-dir]; the replies folder defaults to the one copied beside the program.
    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: GameServer <port> [replies-dir]");
            return 2;
        }
        string replies = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "replies");
        Start(port, replies);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/, replies from " + replies);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    // Starts listening and answers requests on a background thread; Stop() the returned listener to end it.
    public static HttpListener Start(int port, string repliesDir)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(repliesDir));
        var thread = new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context, root));
            }
        });
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string root)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        try
        {
            request.InputStream.CopyTo(Stream.Null);
            string file = FindReply(request.Url.AbsolutePath, root);
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl + " -> "
                + (file == null ? "404" : Path.GetRelativePath(root, file)));
            byte[] body;
            if (file == null)
            {
                response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes("no reply file for " + request.Url.AbsolutePath);
            }
            else
            {
                body = Encoding.ASCII.GetBytes(Encode(Envelope(File.ReadAllText(file))));
            }
            response.ContentType = "text/plain";
            response.OutputStream.Write(body, 0, body.Length);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(request.RawUrl + ": " + e.Message);
            response.StatusCode = 500;
        }
        response.Close();
    }

    // The path's segments after the base part (everything up to the first "*.php" segment: home.php, payServer.php)
    // name the reply; trailing segments (user id, indexes, MD5 key) are dropped by taking the longest leading run
    // of segments that has a file. A path with none falls back to the file named after its base, if there is one
    // (replies/payServer.json answers every pay-server path), else it has no reply (404).
    public static string FindReply(string path, string root)
    {
        string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        int php = Array.FindIndex(segments, s => s.EndsWith(".php", StringComparison.OrdinalIgnoreCase));
        string[] names = segments.Skip(php + 1).ToArray();
        for (int count = names.Length; count >= 0; count--)
        {
            string[] prefix = count > 0 ? names.Take(count).ToArray()
                : php >= 0 ? new[] { Path.GetFileNameWithoutExtension(segments[php]) } : new string[0];
            if (prefix.Length == 0 || prefix.Any(s => s == "." || s == ".." || s.IndexOfAny(new[] { '\\', ':' }) >= 0))
                continue;
            string file = Path.GetFullPath(Path.Combine(root, Path.Combine(prefix) + ".json"));
            if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
                return file;
        }
        return null;
    }

    // The file (JSON, // comment lines allowed) holds the reply's data, or the whole reply when it has both
    // "ret" and "data" at its top.
    public static string Envelope(string fileText)
    {
        JsonNode node = JsonNode.Parse(fileText, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
        JsonObject reply = node is JsonObject obj && obj.ContainsKey("ret") && obj.ContainsKey("data")
            ? obj
            : new JsonObject { ["ret"] = "1000", ["data"] = node };
        reply["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        return reply.ToJsonString();
    }

    // What ServerManager.HTTPConnectionServer undoes: base64 text of the gzip of the JSON's UTF-8 bytes.
    public static string Encode(string json)
    {
        var buffer = new MemoryStream();
        using (var gzip = new GZipStream(buffer, CompressionLevel.Optimal, true))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            gzip.Write(bytes, 0, bytes.Length);
        }
        return Convert.ToBase64String(buffer.ToArray());
    }
}
