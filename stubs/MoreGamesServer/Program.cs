// Stands in for the more-games web server: serves GET /api/android (a JSON array of games) from a
// JSON file and GET /assets/wonga/<file> (the logos) from a folder, on 127.0.0.1 only.
// Usage: MoreGamesServer <games.json> <assets folder> <port>   (port 0 picks a free one)
// It prints "Listening on http://127.0.0.1:<port>/" once ready, and runs until stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

if (args.Length != 3 || !int.TryParse(args[2], out int port))
{
    Console.Error.WriteLine("Usage: MoreGamesServer <games.json> <assets folder> <port>");
    return 2;
}
string gamesFile = Path.GetFullPath(args[0]);
string assetsFolder = Path.GetFullPath(args[1]);

if (port == 0)
{
    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    port = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
}

string prefix = "http://127.0.0.1:" + port + "/";
HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Listening on " + prefix);

while (true)
{
    HttpListenerContext context = listener.GetContext();
    HttpListenerResponse response = context.Response;
    string path = context.Request.Url.AbsolutePath;
    string file = null;
    if (context.Request.HttpMethod == "GET" && path == "/api/android")
    {
        file = gamesFile;
        response.ContentType = "application/json";
    }
    else if (context.Request.HttpMethod == "GET" && path.StartsWith("/assets/wonga/"))
    {
        // Only a plain file name inside the folder: no way out of it.
        string name = Uri.UnescapeDataString(path.Substring("/assets/wonga/".Length));
        if (name.Length > 0 && name == Path.GetFileName(name))
            file = Path.Combine(assetsFolder, name);
        response.ContentType = "image/png";
    }

    try
    {
        if (file != null && File.Exists(file))
        {
            byte[] body = File.ReadAllBytes(file);
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        Console.WriteLine(context.Request.HttpMethod + " " + path + " " + response.StatusCode);
        response.Close();
    }
    catch (HttpListenerException e)
    {
        Console.WriteLine(context.Request.HttpMethod + " " + path + " failed: " + e.Message);
    }
}
