// Stands in for PInvokeFilter of the PInvoke library: the base of the service agents, which connect to their host and pass messages to it.
using System.Collections.Generic;

namespace PInvoke
{
  public abstract class PInvokeFilter
  {
    /// <summary>Messages passed to the host since Init, oldest first.</summary>
    protected readonly List<object> Sent = new List<object>();
    protected bool IsConnected;

    public virtual void Init() => IsConnected = true;

    /// <summary>Passes the message to the host; nothing goes out before Init.</summary>
    public virtual void Send(object message)
    {
      if (IsConnected)
        lock (Sent)
          Sent.Add(message);
    }
  }
}
