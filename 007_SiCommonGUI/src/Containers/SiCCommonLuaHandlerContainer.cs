/*
 * Provides static handlers that scripts call under the names in their attributes: shutting down
 * the WPF application, two ways of sleeping, and locking or unlocking the interface. Each handler
 * reads args.Parameters, accepts numbers passed as int or double, and throws SiCLuaException on a
 * wrong count or type. The lock handlers do not touch windows themselves; they fill a
 * SiSLockInterfaceData and send it as a SiCAPIMessageGUILockInterface.
 */
namespace SiCommonGUI.Containers
{
  using System;
  using System.Windows;
  using System.Threading;
  using VelleVan;
  using VelleVan.Consts;

  [SiCLuaAutoRegister("cadcam")]
  public class SiCCommonLuaHandlerContainer
  {
    [SiCLuaFunction("gui.ExitApp", "Exit Application\nUsage: exitapp()")]
    public static void LuaFunction_ExitApp(object sender, SiCAPILuaEventArgs args)
    {
      Application.Current.Shutdown(0);
    }

    [SiCLuaFunction("gui.SleepAsync", "Sleep async with GUI update enabled\nUsage: sleepasync(msec)")]
    public static void LuaFunction_SleepAsync(object sender, SiCAPILuaEventArgs args)
    {
      int cParams = args.Parameters.Count;

      if (cParams != 1)
      {
        throw new SiCLuaException("Wrong numbers of arguments (1 expected).");
      }

      object aArg1 = args.Parameters[0];
      int nMSec = 0;

      if (aArg1 is int)
      {
        nMSec = (int)aArg1;
      }
      else if (aArg1 is double)
      {
        // Convert.ToInt32 rounds a double to the nearest integer with ties to even, so 2.5 becomes
        // 2 and 3.5 becomes 4; a value outside int range throws OverflowException, not
        // SiCLuaException.
        nMSec = Convert.ToInt32((double)aArg1);
      }
      else
      {
        throw new SiCLuaException("Wrong argument type (integer expected).");
      }

      // Zero or negative durations return at once without pumping the dispatcher.
      if (nMSec > 0)
      {
        // The deadline is in wall-clock milliseconds: with lNow 1000 and nMSec 250 it is 1250, and
        // the loop stops once lNow reaches 1251.
        long lNow = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        long lNextUpdate = lNow + nMSec;

        while (true)
        {
          // This is checked first so that a shutdown started during the wait, for example by
          // gui.ExitApp, ends the loop before another Invoke on a closing dispatcher.
          if (Application.Current.MainWindow.Dispatcher.HasShutdownStarted || Application.Current.MainWindow.Dispatcher.HasShutdownFinished)
          {
            break;
          }

          lNow = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

          if (lNow > lNextUpdate)
          {
            break;
          }

          // Invoking an empty delegate at Background priority returns only after pending work of
          // higher priority, such as input and rendering, has run, so the GUI keeps updating
          // during the wait.
          Application.Current.MainWindow.Dispatcher.Invoke(
            System.Windows.Threading.DispatcherPriority.Background,
            new ThreadStart(delegate { }));
        }
      }
    }

    [SiCLuaFunction("gui.Sleep", "Sleep with GUI update disabled\nUsage: sleep(msec)")]
    public static void LuaFunction_Sleep(object sender, SiCAPILuaEventArgs args)
    {
      int cParams = args.Parameters.Count;

      if (cParams != 1)
      {
        throw new SiCLuaException("Wrong numbers of arguments (1 expected).");
      }

      object aArg1 = args.Parameters[0];
      int nMSec;

      if (aArg1 is int)
      {
        nMSec = (int)aArg1;
      }
      else if (aArg1 is double)
      {
        nMSec = Convert.ToInt32((double)aArg1);
      }
      else
      {
        throw new SiCLuaException("Wrong argument type (integer expected).");
      }

      if (nMSec > 0)
      {
        // This blocks the calling thread, so if that is the GUI thread the window neither repaints
        // nor responds until it returns.
        Thread.Sleep(nMSec);
      }
    }

    [SiCLuaFunction("gui.LockInterface", "Lock GUI\nUsage: lockinterface([mode],[flags],[desc],[min],[max],[progress])")]
    public static void LuaFunction_LockInterface(object sender, SiCAPILuaEventArgs args)
    {
      int cParams = args.Parameters.Count;
      SiSLockInterfaceData aData = new SiSLockInterfaceData();

      // Flags start empty and argument #2 is ORed in, whereas LuaFunction_UnlockInterface starts
      // from UNLOCK.
      aData.eFlags = 0;

      // Only the first two parameters are read; any further ones are ignored.
      if (cParams > 0)
      {
        object aArg1 = args.Parameters[0];

        if (!(aArg1 is int) && !(aArg1 is double))
        {
          throw new SiCLuaException("Argument #1 must be of type int.");
        }

        // Without argument #1, eID keeps whatever value the new SiSLockInterfaceData gave it.
        aData.eID = (ELockInterfaceID)Convert.ToInt32(aArg1);
      }

      if (cParams > 1)
      {
        object aArg2 = args.Parameters[1];

        if (!(aArg2 is int) && !(aArg2 is double))
        {
          throw new SiCLuaException("Argument #2 must be of type int.");
        }

        aData.eFlags |= (ELockInterfaceFlags)Convert.ToInt32(aArg2);
      }

      SiCAPIMessageGUILockInterface aMessage = new SiCAPIMessageGUILockInterface(aData);
      aMessage.Send();
    }

    [SiCLuaFunction("gui.UnlockInterface", "Unlock GUI\nUsage: unlockinterface([mode],[flags])")]
    public static void LuaFunction_UnlockInterface(object sender, SiCAPILuaEventArgs args)
    {
      int cParams = args.Parameters.Count;
      SiSLockInterfaceData aData = new SiSLockInterfaceData();

      // Because argument #2 is ORed onto this value, it can add flags but never remove UNLOCK.
      aData.eFlags = ELockInterfaceFlags.UNLOCK;

      if (cParams > 0)
      {
        object aArg1 = args.Parameters[0];

        if (!(aArg1 is int) && !(aArg1 is double))
        {
          throw new SiCLuaException("Argument #1 must be of type int.");
        }

        aData.eID = (ELockInterfaceID)Convert.ToInt32(aArg1);
      }

      if (cParams > 1)
      {
        object aArg2 = args.Parameters[1];

        if (!(aArg2 is int) && !(aArg2 is double))
        {
          throw new SiCLuaException("Argument #2 must be of type int.");
        }

        aData.eFlags |= (ELockInterfaceFlags)Convert.ToInt32(aArg2);
      }

      SiCAPIMessageGUILockInterface aMessage = new SiCAPIMessageGUILockInterface(aData);
      aMessage.Send();
    }
  }
}
