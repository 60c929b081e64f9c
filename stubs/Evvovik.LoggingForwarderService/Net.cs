// Stands in for the Evvovik.Net library and the network information helpers it takes: sockets, subnet and multicast helpers that the stand-in discovery holds but does not use.
using System;
using System.Net.Http;
using Evvovik.Threading;
using Microsoft.Extensions.Logging;
using Thinktecture.Net.NetworkInformation.Adapters;

namespace Evvovik.Net
{
  public class Subnet
  {
    public Subnet(NetworkInterfaceInformation networkInformation) { }
  }

  public class SocketFactory
  {
  }

  public class NetworkInterfaceAddressInformation
  {
    public NetworkInterfaceAddressInformation(PeriodicTaskFactory periodicTaskFactory, NetworkInterfaceInformation networkInformation) { }
  }

  public class MulticastClientFactory
  {
    public MulticastClientFactory(ILogger logger, SocketFactory socketFactory, NetworkInterfaceAddressInformation networkInterfaceAddressInformation) { }
  }
}

namespace Evvovik.Net.Http
{
  public interface IHttpClientFactory
  {
    HttpClient CreateClient(Uri baseAddress);
  }
}

namespace Thinktecture.Net.NetworkInformation.Adapters
{
  public class NetworkInterfaceInformation
  {
  }
}

namespace HardwareInfo
{
  public class HardwareFingerprint
  {
    public HardwareFingerprint(NetworkInterfaceInformation networkInformation) { }
  }
}
