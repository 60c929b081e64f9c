// Stands in for the logging forwarder service, a server: listens on this machine, keeps the files uploaded with its API key and answers their progress.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Evvovik.LoggingForwarderService
{
  public class LoggingForwarderServiceStandIn : IDisposable
  {
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _apiKey;
    private readonly ConcurrentDictionary<Guid, UploadProgress> _progress = new ConcurrentDictionary<Guid, UploadProgress>();

    /// <summary>Starts listening on 127.0.0.1 at the port (a free one for 0).</summary>
    public LoggingForwarderServiceStandIn(string apiKey, int port = 0)
    {
      _apiKey = apiKey;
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

    public Uri BaseAddress { get; }

    /// <summary>The files received, by package id.</summary>
    public ConcurrentDictionary<Guid, byte[]> Files { get; } = new ConcurrentDictionary<Guid, byte[]>();

    /// <summary>Package ids whose progress is still kept.</summary>
    public System.Collections.Generic.ICollection<Guid> KeptProgress => _progress.Keys;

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
          Answer(context);
        }
        finally
        {
          context.Response.Close();
        }
      }
    }

    private void Answer(HttpListenerContext context)
    {
      HttpListenerRequest request = context.Request;
      string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
      if (path[0] == "")
        return;
      if (request.Headers[LoggingForwarderClient.ApiKeyHeader] != _apiKey)
      {
        context.Response.StatusCode = 401;
        return;
      }
      if (path[0] == "files" && request.HttpMethod == "POST")
      {
        MemoryStream body = new MemoryStream();
        request.InputStream.CopyTo(body);
        Guid id = Guid.NewGuid();
        Files[id] = body.ToArray();
        DateTime now = DateTime.UtcNow;
        _progress[id] = new UploadProgress { TotalBytesToTransfer = body.Length, TotalBytesTransferred = body.Length, PercentTransferred = 100, UploadStarted = now, EstimatedUploadEnd = now };
        Write(context, id);
        return;
      }
      if (path[0] != "uploads" || path.Length < 2 || !Guid.TryParse(path[1], out Guid packageId) || !_progress.TryGetValue(packageId, out UploadProgress progress))
      {
        context.Response.StatusCode = 404;
        return;
      }
      if (path.Length == 3 && path[2] == "abort" && request.HttpMethod == "POST")
        progress.AbortRequested = true;
      else if (request.HttpMethod == "DELETE")
        _progress.TryRemove(packageId, out progress);
      else
        Write(context, progress);
    }

    private static void Write(HttpListenerContext context, object value)
    {
      byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
      context.Response.ContentType = "application/json";
      context.Response.OutputStream.Write(json, 0, json.Length);
    }
  }
}
