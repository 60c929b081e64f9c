/*
 * Static handlers that a Lua script can call to drive the GUI: exit the application, wait for a
 * number of milliseconds with or without keeping the GUI responsive, and lock or unlock the
 * interface. Each handler reads its positional arguments from args.Parameters and throws
 * SiCLuaException when the count or type is wrong. Numeric arguments are accepted as int or
 * double. Lock and unlock fill the same SiSLockInterfaceData and send it in a
 * SiCAPIMessageGUILockInterface; they differ only in the flag value they start from.
 */
using System;
using System.Threading;
using System.Windows;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Containers
{
    [SiCLuaAutoRegister("cadcam")]
    public class SiCCommonLuaHandlerContainer
    {
        [SiCLuaFunction("gui.ExitApp", "Exit Application\nUsage: exitapp()")]
        public static void LuaFunction_ExitApp(
                object sender,
                SiCAPILuaEventArgs args)
        {
            // Requests shutdown of the WPF application with exit code 0.
            Application.Current.Shutdown(0);
        }

        [SiCLuaFunction("gui.SleepAsync", "Sleep async with GUI update enabled\nUsage: sleepasync(msec)")]
        public static void LuaFunction_SleepAsync(
                object sender,
                SiCAPILuaEventArgs args)
        {
            int nargs = args.Parameters.Count;
            // Exactly one argument, the wait time in milliseconds, is accepted.
            if (nargs != 1) { throw new SiCLuaException("Wrong numbers of arguments (1 expected)."); }

            object arg = args.Parameters[0];
            int wait_msec = 0;

            if (arg is int) { wait_msec = (int)arg; }
            else if (arg is double) { wait_msec = Convert.ToInt32(arg); }
            else { throw new SiCLuaException("Wrong argument type (integer expected)."); }

            // A zero or negative wait returns at once without pumping the dispatcher.
            if (wait_msec > 0)
            {
                // Converts wall-clock ticks to milliseconds. For a wait of 200, stop is start +
                // 200.
                long start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                long stop = start + wait_msec;
                while (true)
                {
                    // Ends the wait as soon as the dispatcher begins or finishes shutting down,
                    // for example after ExitApp, so the loop does not keep pumping a closing
                    // application.
                    if (Application.Current.MainWindow.Dispatcher.HasShutdownStarted || Application.Current.MainWindow.Dispatcher.HasShutdownFinished)
                        break;

                    start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                    // The comparison is strictly greater, so the loop runs for at least wait_msec.
                    if (start > stop)
                        break;

                    // Invokes an empty delegate synchronously at Background priority. The call
                    // returns only after pending work of higher priority, such as input and
                    // rendering, has been processed, so the GUI keeps updating while the loop
                    // busy-waits.
                    Application.Current.MainWindow.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(delegate { }));
                }
            }
        }

        [SiCLuaFunction("gui.Sleep", "Sleep with GUI update disabled\nUsage: sleep(msec)")]
        public static void LuaFunction_Sleep(
                object sender,
                SiCAPILuaEventArgs args)
        {
            int nargs = args.Parameters.Count;
            if (nargs != 1) { throw new SiCLuaException("Wrong numbers of arguments (1 expected)."); }

            object arg = args.Parameters[0];
            int wait_msec = 0;

            if (arg is int) { wait_msec = (int)arg; }
            else if (arg is double) { wait_msec = Convert.ToInt32(arg); }
            else { throw new SiCLuaException("Wrong argument type (integer expected)."); }

            if (wait_msec > 0)
            {
                // Blocks the calling thread outright; if that is the UI thread, the GUI does not
                // repaint or take input during the wait.
                System.Threading.Thread.Sleep(wait_msec);
            }
        }

        [SiCLuaFunction("gui.LockInterface", "Lock GUI\nUsage: lockinterface([mode],[flags],[desc],[min],[max],[progress])")]
        public static void LuaFunction_LockInterface(
                object sender,
                SiCAPILuaEventArgs args)
        {
            int nargs = args.Parameters.Count;

            SiSLockInterfaceData data = new SiSLockInterfaceData();
            // Lock starts from eNone, so the flags sent are exactly the ones the caller passes.
            data.eFlags = ELockInterfaceFlags.eNone;

            // Both arguments are optional and positional; a missing mode keeps the default value
            // of ELockInterfaceMode. Parameters beyond the second are not read.
            if (nargs > 0)
            {
                object arg = args.Parameters[0];
                if (!(arg is int) && !(arg is double))
                {
                    throw new SiCLuaException("Argument #1 must be of type int.");
                }
                // The integer is cast without a range check, so any number becomes a mode value,
                // including ones that are not named members. A double is rounded first.
                data.eMode = (ELockInterfaceMode)Convert.ToInt32(arg);
            }

            if (nargs > 1)
            {
                object arg = args.Parameters[1];
                if (!(arg is int) && !(arg is double))
                {
                    throw new SiCLuaException("Argument #2 must be of type int.");
                }
                // Caller flags are OR-ed onto the starting value instead of replacing it.
                data.eFlags |= (ELockInterfaceFlags)Convert.ToInt32(arg);
            }

            SiCAPIMessageGUILockInterface msg = new SiCAPIMessageGUILockInterface(data);
            msg.Send();
        }

        [SiCLuaFunction("gui.UnlockInterface", "Unlock GUI\nUsage: unlockinterface([mode],[flags])")]
        public static void LuaFunction_UnlockInterface(
                object sender,
                SiCAPILuaEventArgs args)
        {
            int nargs = args.Parameters.Count;

            SiSLockInterfaceData data = new SiSLockInterfaceData();
            // Unlock starts from eOnlySet instead of eNone, and any caller flags are OR-ed onto
            // it. This starting flag is the only thing that distinguishes the message from the one
            // LockInterface sends.
            data.eFlags = ELockInterfaceFlags.eOnlySet;

            if (nargs > 0)
            {
                object arg = args.Parameters[0];
                if (!(arg is int) && !(arg is double))
                {
                    throw new SiCLuaException("Argument #1 must be of type int.");
                }
                data.eMode = (ELockInterfaceMode)Convert.ToInt32(arg);
            }

            if (nargs > 1)
            {
                object arg = args.Parameters[1];
                if (!(arg is int) && !(arg is double))
                {
                    throw new SiCLuaException("Argument #2 must be of type int.");
                }
                data.eFlags |= (ELockInterfaceFlags)Convert.ToInt32(arg);
            }

            SiCAPIMessageGUILockInterface msg = new SiCAPIMessageGUILockInterface(data);
            msg.Send();
        }
    }
}
