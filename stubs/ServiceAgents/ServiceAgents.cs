// Stands in for the ServiceAgents library: the agents through which the program talks to the host practice software, which is not here.
using System;
using PInvoke;

namespace ServiceAgents
{
  public interface ISidexisManager : IDisposable
  {
  }

  /// <summary>The shared connection to the host; the agents built on it stop sending once it is disposed.</summary>
  public class SidexisManager : ISidexisManager
  {
    public bool IsDisposed { get; private set; }

    public void Dispose() => IsDisposed = true;
  }

  public abstract class SidexisServiceAgent : PInvokeFilter
  {
    private readonly ISidexisManager _manager;

    protected SidexisServiceAgent(ISidexisManager manager) => _manager = manager;

    public override void Send(object message)
    {
      if (!(_manager as SidexisManager)?.IsDisposed ?? true)
        base.Send(message);
    }
  }

  public class ServiceAgentDateTime : PInvokeFilter { }

  public class ServiceAgentStatus : PInvokeFilter { }

  public class ServiceAgentEvvovikServer : SidexisServiceAgent { public ServiceAgentEvvovikServer(ISidexisManager manager) : base(manager) { } }

  public class ServiceAgentPatientManager : SidexisServiceAgent { public ServiceAgentPatientManager(ISidexisManager manager) : base(manager) { } }

  public class ServiceAgentPatientDataList : SidexisServiceAgent { public ServiceAgentPatientDataList(ISidexisManager manager) : base(manager) { } }

  public class ServiceAgentPatientData : SidexisServiceAgent { public ServiceAgentPatientData(ISidexisManager manager) : base(manager) { } }
}

namespace ApplicationGateway
{
  public class ServiceAgentCommandLineArgs : PInvokeFilter { }
}

namespace Dto
{
  using System.Collections.Generic;

  public interface IDtoCommandLineArgs
  {
    Dictionary<string, string> CommandLineArgs { get; }
  }

  public class CDtoCommandLineArgs : IDtoCommandLineArgs
  {
    public Dictionary<string, string> CommandLineArgs { get; } = new Dictionary<string, string>();
  }
}
