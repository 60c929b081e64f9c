// Stands in for the Evvovik.Registration library: picks the reachable services among those discovery found and builds clients for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Evvovik.Discovery;
using Evvovik.Discovery.DTO;
using Evvovik.Net.Http;
using Microsoft.Extensions.Logging;

namespace Evvovik.Registration
{
  public class RegistrationClientFactory
  {
    public RegistrationClientFactory(IHttpClientFactory httpClientFactory) { }
  }

  public class ServiceConsumer
  {
    private readonly DiscoveryClient _discoveryClient;
    private readonly ServiceConnectivity _serviceConnectivity;

    public ServiceConsumer(ILogger logger, DiscoveryClient discoveryClient, ServiceConnectivity serviceConnectivity, RegistrationClientFactory registrationClientFactory)
    {
      _discoveryClient = discoveryClient;
      _serviceConnectivity = serviceConnectivity;
    }

    /// <summary>The services found; with requireConnectivity only those that answer.</summary>
    public async Task<List<ServiceAnnouncement>> GetServices(string scheme, bool requireConnectivity, CancellationToken token)
    {
      List<ServiceAnnouncement> services = new List<ServiceAnnouncement>();
      foreach (ServiceAnnouncement service in _discoveryClient.FindServices(scheme))
      {
        if (!requireConnectivity || await _serviceConnectivity.IsReachable(service.BaseAddress, token).ConfigureAwait(false))
          services.Add(service);
      }
      return services;
    }
  }

  public class ServiceClientFactory
  {
    private readonly IHttpClientFactory _httpClientFactory;

    public ServiceClientFactory(ILogger logger, ServiceConnectivity serviceConnectivity, IHttpClientFactory httpClientFactory) => _httpClientFactory = httpClientFactory;

    public HttpClient CreateClient(Uri baseAddress) => _httpClientFactory.CreateClient(baseAddress);
  }
}

namespace Evvovik.Net.Http
{
  /// <summary>Tells whether a service answers at its base address.</summary>
  public class ServiceConnectivity
  {
    private readonly IHttpClientFactory _httpClientFactory;

    public ServiceConnectivity(ILogger logger, IHttpClientFactory httpClientFactory) => _httpClientFactory = httpClientFactory;

    public async Task<bool> IsReachable(Uri baseAddress, CancellationToken token)
    {
      try
      {
        using (HttpClient client = _httpClientFactory.CreateClient(baseAddress))
        using (await client.GetAsync("", token).ConfigureAwait(false))
          return true;
      }
      catch (HttpRequestException)
      {
        return false;
      }
    }
  }
}
