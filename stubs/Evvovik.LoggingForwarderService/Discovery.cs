// Stands in for the Evvovik.Discovery library: finds the services on this machine that a setting names, in place of the multicast search on the network.
using System;
using System.Collections.Generic;
using System.Net;
using Evvovik.Discovery.Configuration;
using Evvovik.Discovery.DTO;
using Evvovik.Net;
using Evvovik.Threading;
using HardwareInfo;
using Microsoft.Extensions.Logging;
using Thinktecture.Net.NetworkInformation.Adapters;

namespace Evvovik.Discovery.Configuration
{
  public class InMemoryDiscoveryConfiguration
  {
    public InMemoryDiscoveryConfiguration(IPEndPoint multicastEndPoint, TimeSpan announceInterval, TimeSpan discoveryTimeout)
    {
      MulticastEndPoint = multicastEndPoint;
      DiscoveryTimeout = discoveryTimeout;
    }

    /// <summary>Kept as given; the stand-in sends nothing to it.</summary>
    public IPEndPoint MulticastEndPoint { get; }
    public TimeSpan DiscoveryTimeout { get; }
  }
}

namespace Evvovik.Discovery.DTO
{
  /// <summary>A service found by discovery: its base address.</summary>
  public class ServiceAnnouncement
  {
    public ServiceAnnouncement(Uri baseAddress) => BaseAddress = baseAddress;

    public Uri BaseAddress { get; }
  }
}

namespace Evvovik.Discovery
{
  public class DiscoveryMember
  {
    public DiscoveryMember(ILogger logger, Subnet subnet, InMemoryDiscoveryConfiguration configuration, HardwareFingerprint hardwareFingerprint,
      MulticastClientFactory multicastClientFactory, NetworkInterfaceInformation networkInformation, NetworkInterfaceAddressInformation networkInterfaceAddressInformation)
    {
    }
  }

  public class DiscoveryClient
  {
    /// <summary>The setting that names the services on this machine: base addresses, separated by ';'.</summary>
    public const string ServicesSetting = "EVVOVIK_DISCOVERY_SERVICES";

    public DiscoveryClient(ILogger logger, DiscoveryMember member, InMemoryDiscoveryConfiguration configuration, ThreadingUtility threadingUtility, object options)
    {
    }

    /// <summary>The services the setting names; an entry without a scheme takes the given one.</summary>
    public List<ServiceAnnouncement> FindServices(string scheme)
    {
      List<ServiceAnnouncement> services = new List<ServiceAnnouncement>();
      foreach (string entry in (Environment.GetEnvironmentVariable(ServicesSetting) ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
      {
        if (Uri.TryCreate(entry.Contains("://") ? entry : scheme + "://" + entry, UriKind.Absolute, out Uri address))
          services.Add(new ServiceAnnouncement(address));
      }
      return services;
    }
  }
}
