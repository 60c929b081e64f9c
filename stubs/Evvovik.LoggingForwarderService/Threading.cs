// Stands in for the Evvovik.Threading library: the clock and thread helpers the service clients take.
using System;
using Microsoft.Extensions.Logging;

namespace Evvovik.Threading
{
  public class DateTimeProvider
  {
    public DateTime UtcNow => DateTime.UtcNow;
  }

  public class ThreadingUtility
  {
  }

  public class PeriodicTaskFactory
  {
    public PeriodicTaskFactory(ILogger logger, ThreadingUtility threadingUtility) { }
  }
}
