/*
 * Lua test functions registered under cadcam.gui.test. One overrides the application-level brush
 * resource used for the tool-control background, the other writes a JSON log entry to the
 * "Analytics" logger. SetBrushResource turns a single Lua value into a Brush. nil removes the
 * override; a Brush or Color is used directly; a string starting with "@" is looked up as a
 * resource key; any other string is parsed as a colour and, if that fails, looked up as a resource
 * key.
 */
using Newtonsoft.Json;
using VelleVan;
using FenraNo.Diagnostics;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Containers
{
    [SiCLuaAutoRegister(@"cadcam.gui.test")]
    public class SiCLuaTestFunctions
    {
        [SiCLuaFunction("SetToolControlBackround", "Set the Color for Tool-Controls (BlueLayer) -> SetToolControlBackround({Color-Name|#Color-Value|@Resource-Key|nil})")]
        public static void LuaSetToolControlBackround(object sender, SiCAPILuaEventArgs args)
        {
            SetBrushResource(args, FenraNo.SiCResourceKeys.ToolControlBackgroundResourceKey);
        }

        private static void SetBrushResource(SiCAPILuaEventArgs args, object resourceKey)
        {
            int nargs = args.Parameters.Count;
            if (nargs != 1) { throw new SiCLuaException("Wrong numbers of arguments (1 expected)."); }

            object arg = args.Parameters[0];

            if (arg == null)
            {
                // Removes the application-level entry instead of storing null, so lookups for this
                // key no longer find an override at application level.
                Application.Current.Resources.Remove(resourceKey);
                return;
            }

            Brush res;

            if (arg is Brush) { res = (Brush)arg; }
            else if (arg is Color) { res = new SolidColorBrush((Color)arg); }
            else if (arg is string)
            {
                string str = (string)arg;
                // The "@" is stripped before the lookup: "@ForcePortalColor" looks up the key
                // "ForcePortalColor".
                if (str.StartsWith("@")) { res = FindBrushResource(str.Substring(1)); } // @ForcePortalColor
                else
                {
                    try
                    {
                        // Accepts colour names and hex values such as "Red" or "#FF00FF00". Any
                        // other text throws and falls through to the catch.
                        res = (Brush)new BrushConverter().ConvertFromString(str); // #FF00FF00, Red
                    }
                    catch { res = FindBrushResource(arg); } // ForcePortalColor
                }
            }
            else { throw new SiCLuaException("Wrong argument type (string or Color expected)."); }

            // The indexer adds the key or replaces an existing value.
            Application.Current.Resources[resourceKey] = res;
        }

        private static Brush FindBrushResource(object arg)
        {
            // FindResource throws when the key is not found, so a missing key never returns null
            // here.
            object res = Application.Current.FindResource(arg);
            if (res is Brush) { return (Brush)res; }
            if (res is Color) { return new SolidColorBrush((Color)res); }
            // A resource that is neither a Brush nor a Color is rejected with its value in the
            // message.
            throw new InvalidOperationException(string.Format("Cannot Convert {0} to Brush", res ?? "<null>"));
        }

        [SiCLuaFunction("FireJsonTestLog", "Generates a simple tests log entry and pases it to nlog")]
        public static void LuaFunction_FireJsonTestLog(object sender, SiCAPILuaEventArgs args)
        {
            int nargs = args.Parameters.Count;
            if (nargs != 1) { throw new SiCLuaException("Wrong numbers of arguments (1 expected)."); }

            object arg = args.Parameters[0];

            var myGuid = Guid.NewGuid();
            // The anonymous object serializes with the property names myGuid and arg, for example
            // {"myGuid":"…","arg":5}. The fresh GUID tells individual test entries apart.
            var myData = new { myGuid, arg };
            string json = JsonConvert.SerializeObject(myData);
            SiCLogger.LogWithLoggerName(SiELogLevel.eInfo, "Analytics", json);
        }
    }
}
