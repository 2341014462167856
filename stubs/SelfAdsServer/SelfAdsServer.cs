// Replacement of the publisher's self-promo server: a small HTTP server on 127.0.0.1 (a free port)
// serving the banner settings from catalogue.txt (lines of name*image*codeName) and the blank
// placeholder images beside it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class SelfAdsServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string folder = Path.Combine(AppContext.BaseDirectory, "SelfAdsServer");

    public SelfAdsServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Root = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Root);
        listener.Start();
        Task.Run(Serve);
    }

    public string Root { get; private set; }

    public string SettingsUrl
    {
        get { return Root + "selfad/AdSettings.php"; }
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    // GET /selfad/AdSettings.php?game=NAME: "settings" and the first two entries whose name is not
    // NAME (bottom banner, then corner banner); GET /selfad/images/FILE: its PNG; else 404.
    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        byte[] body = null;
        if (path == "/selfad/AdSettings.php")
        {
            string game = context.Request.QueryString["game"];
            var entries = File.ReadAllLines(Path.Combine(folder, "catalogue.txt"))
                .Select(line => line.Split('*'))
                .Where(e => e.Length == 3 && e[0] != game)
                .Take(2)
                .Select(e => e[0] + "*" + Root + "selfad/images/" + e[1] + "*" + e[2]);
            body = Encoding.UTF8.GetBytes(string.Join("*", new[] { "settings" }.Concat(entries)));
        }
        else if (path.StartsWith("/selfad/images/"))
        {
            string file = Path.Combine(folder, Path.GetFileName(path));
            if (file.EndsWith(".png") && File.Exists(file))
                body = File.ReadAllBytes(file);
        }
        context.Response.StatusCode = body == null ? 404 : 200;
        if (body != null)
            context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
