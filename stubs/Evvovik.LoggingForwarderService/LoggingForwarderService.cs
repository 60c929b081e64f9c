// Stands in for the Evvovik.LoggingForwarderService client library: finds the logging forwarder service and uploads files to it, following their progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Evvovik.Discovery.DTO;
using Evvovik.LoggingForwarderService.Net.Http;
using Evvovik.Net.Http;
using Evvovik.Registration;
using Evvovik.Web;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Evvovik.LoggingForwarderService
{
  public interface IUploadProgress
  {
    long TotalBytesToTransfer { get; }
    long TotalBytesTransferred { get; }
    double PercentTransferred { get; }
    DateTime? UploadStarted { get; }
    DateTime? EstimatedUploadEnd { get; }
    bool AbortRequested { get; }
  }

  public class UploadProgress : IUploadProgress
  {
    public long TotalBytesToTransfer { get; set; }
    public long TotalBytesTransferred { get; set; }
    public double PercentTransferred { get; set; }
    public DateTime? UploadStarted { get; set; }
    public DateTime? EstimatedUploadEnd { get; set; }
    public bool AbortRequested { get; set; }
  }

  public interface ILoggingForwarderClient
  {
    Task<Guid> LogFileProgressable(string filePath, ProgressableContentWatcher watcher, LogLevel logLevel, CancellationToken token);
    Task<IUploadProgress> GetUploadProgress(Guid packageId, CancellationToken token);
    Task DeleteUploadProgress(Guid packageId, CancellationToken token);
    Task AbortUpload(Guid packageId, CancellationToken token);
  }

  public class LoggingForwarderServiceDiscovery
  {
    private readonly ServiceClientFactory _serviceClientFactory;
    private readonly ServiceConsumer _serviceConsumer;
    private readonly MimeTypeLookup _mimeTypeLookup;

    public LoggingForwarderServiceDiscovery(ILogger logger, ServiceClientFactory serviceClientFactory, IHttpClientFactory httpClientFactory,
      ServiceConsumer serviceConsumer, MimeTypeLookup mimeTypeLookup)
    {
      _serviceClientFactory = serviceClientFactory;
      _serviceConsumer = serviceConsumer;
      _mimeTypeLookup = mimeTypeLookup;
    }

    /// <summary>A client for each logging forwarder service found, in the order found.</summary>
    public async Task<IEnumerable<ILoggingForwarderClient>> GetClients(string apiKey, string scheme, bool requireConnectivity, object options, CancellationToken token)
    {
      List<ServiceAnnouncement> services = await _serviceConsumer.GetServices(scheme, requireConnectivity, token).ConfigureAwait(false);
      return services.Select(service => (ILoggingForwarderClient)new LoggingForwarderClient(_serviceClientFactory.CreateClient(service.BaseAddress), apiKey, _mimeTypeLookup)).ToList();
    }
  }

  /// <summary>Talks to the service: "files" takes an upload and answers its package id; "uploads/{id}" answers, deletes and aborts its progress.</summary>
  public class LoggingForwarderClient : ILoggingForwarderClient
  {
    public const string ApiKeyHeader = "X-Api-Key";
    private readonly HttpClient _client;
    private readonly MimeTypeLookup _mimeTypeLookup;

    public LoggingForwarderClient(HttpClient client, string apiKey, MimeTypeLookup mimeTypeLookup)
    {
      _client = client;
      _client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);
      _mimeTypeLookup = mimeTypeLookup;
    }

    public async Task<Guid> LogFileProgressable(string filePath, ProgressableContentWatcher watcher, LogLevel logLevel, CancellationToken token)
    {
      using (FileStream file = File.OpenRead(filePath))
      using (ProgressableContent content = new ProgressableContent(file, watcher))
      {
        content.Headers.ContentType = new MediaTypeHeaderValue(_mimeTypeLookup.GetMimeType(filePath));
        string uri = "files?name=" + Uri.EscapeDataString(Path.GetFileName(filePath)) + "&level=" + logLevel;
        using (HttpResponseMessage response = await _client.PostAsync(uri, content, token).ConfigureAwait(false))
        {
          response.EnsureSuccessStatusCode();
          return JsonConvert.DeserializeObject<Guid>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }
      }
    }

    public async Task<IUploadProgress> GetUploadProgress(Guid packageId, CancellationToken token)
    {
      using (HttpResponseMessage response = await _client.GetAsync("uploads/" + packageId, token).ConfigureAwait(false))
      {
        response.EnsureSuccessStatusCode();
        return JsonConvert.DeserializeObject<UploadProgress>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
      }
    }

    public Task DeleteUploadProgress(Guid packageId, CancellationToken token) => Send(HttpMethod.Delete, "uploads/" + packageId, token);

    public Task AbortUpload(Guid packageId, CancellationToken token) => Send(HttpMethod.Post, "uploads/" + packageId + "/abort", token);

    private async Task Send(HttpMethod method, string uri, CancellationToken token)
    {
      using (HttpResponseMessage response = await _client.SendAsync(new HttpRequestMessage(method, uri), token).ConfigureAwait(false))
        response.EnsureSuccessStatusCode();
    }
  }
}
