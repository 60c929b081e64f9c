// Stands in for the portal server, a server: listens on this machine, keeps the clients registered with it and every request it is sent, answers the user contexts it is given and refuses a client it does not know.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SiCommonPortalController
{
  public class SiCPortalServerStandIn : IDisposable
  {
    private readonly HttpListener _listener = new HttpListener();
    private readonly ConcurrentDictionary<string, bool> _clients = new ConcurrentDictionary<string, bool>();

    /// <summary>The header that names the client a request comes from.</summary>
    public const string ClientHeader = "Portal-Client-Id";

    /// <summary>Starts listening on 127.0.0.1 at the port (a free one for 0).</summary>
    public SiCPortalServerStandIn(int port = 0)
    {
      if (port == 0)
      {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
      }
      BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
      _listener.Prefixes.Add(BaseAddress.ToString());
      _listener.Start();
      Task.Run(Serve);
    }

    /// <summary>The web service URL to give the controller.</summary>
    public Uri BaseAddress { get; }

    /// <summary>Every request taken, in order: method, path and JSON body.</summary>
    public ConcurrentQueue<(string Method, string Path, string Body)> Requests { get; } = new ConcurrentQueue<(string, string, string)>();

    /// <summary>The user context JSON answered for each data type.</summary>
    public ConcurrentDictionary<string, string> UserContexts { get; } = new ConcurrentDictionary<string, string>();

    public ICollection<string> Clients => _clients.Keys;

    public void Dispose() => _listener.Close();

    private async Task Serve()
    {
      while (_listener.IsListening)
      {
        HttpListenerContext context;
        try
        {
          context = await _listener.GetContextAsync().ConfigureAwait(false);
        }
        catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
        {
          return;
        }
        try
        {
          context.Response.StatusCode = Answer(context.Request, out byte[] answer);
          context.Response.OutputStream.Write(answer, 0, answer.Length);
        }
        catch (Exception)
        {
          // A request the server cannot read is refused; the server goes on serving.
          context.Response.StatusCode = 400;
        }
        finally
        {
          context.Response.Close();
        }
      }
    }

    private int Answer(HttpListenerRequest request, out byte[] answer)
    {
      answer = new byte[0];
      string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
      string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
      Requests.Enqueue((request.HttpMethod, string.Join("/", path), body));
      switch (path[0])
      {
        case "clients" when path.Length == 1 && request.HttpMethod == "POST":
          string id = (string)JObject.Parse(body).SelectToken("controlData.m_sPortalClientId");
          if (id == null)
            return 400;
          _clients[id] = true;
          return 200;
        case "clients" when path.Length == 1 && request.HttpMethod == "DELETE":
          _clients.Clear();
          return 200;
        case "clients" when path.Length == 2 && request.HttpMethod == "DELETE":
          return _clients.TryRemove(path[1], out _) ? 200 : 404;
        case "clients":
          return _clients.ContainsKey(path[1]) ? 200 : 404;
        case string _ when !_clients.ContainsKey(request.Headers[ClientHeader] ?? ""):
          return 404;
        case "user-context" when path.Length == 2:
          if (!UserContexts.TryGetValue(path[1], out string json))
            return 404;
          answer = Encoding.UTF8.GetBytes(json);
          return 200;
        default:
          return request.HttpMethod == "POST" ? 200 : 404;
      }
    }
  }
}
