/*
 * Exposes two static handlers to Lua scripts, and each requires exactly one argument or throws
 * SiCLuaException. The first sets or clears the application-wide brush resource for tool-control
 * backgrounds. SetBrushResource converts the script value to a Brush and uses FindBrushResource
 * when the value names a resource key. The second pairs the script value with a fresh GUID and
 * logs it as JSON.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using VelleVan;
using FenraNo;
using FenraNo.Diagnostics;

namespace SiCommonGUI.Containers
{
    [SiCLuaAutoRegister("cadcam.gui.test")]
    public class SiCLuaTestFunctions
    {
        [SiCLuaFunction("SetToolControlBackround", "Set the Color for Tool-Controls (BlueLayer) -> SetToolControlBackround({Color-Name|#Color-Value|@Resource-Key|nil})")]
        public static void LuaSetToolControlBackround(object sender, SiCAPILuaEventArgs args)
        {
            SetBrushResource(args, SiCResourceKeys.ToolControlBackgroundResourceKey);
        }

        /// <summary>
        /// Accepts a Brush, a Color, a string or nil, and nil removes the key from the application
        /// resources instead of storing a value.
        /// </summary>
        private static void SetBrushResource(SiCAPILuaEventArgs args, object resourceKey)
        {
            int count = args.Parameters.Count;

            if (count != 1)
            {
                throw new SiCLuaException("Wrong numbers of arguments (1 expected).");
            }

            object param1 = args.Parameters[0];

            if (param1 == null)
            {
                Application.Current.Resources.Remove(resourceKey);
                return;
            }

            Brush brush;

            if (param1 is Brush)
            {
                brush = (Brush)param1;
            }
            else if (param1 is Color)
            {
                brush = new SolidColorBrush((Color)param1);
            }
            else if (param1 is string)
            {
                string colorString = (string)param1;
                // A leading "@" marks a resource key, so "@Accent" looks up "Accent" with the
                // prefix stripped.
                if (colorString.StartsWith("@"))
                {
                    brush = FindBrushResource(colorString.Substring(1));
                }
                else
                {
                    try
                    {
                        var colorConverter = new BrushConverter();
                        // BrushConverter handles named colors such as "Red" and hex values such as
                        // "#FF0000". The catch then retries the whole string, unstripped, as a
                        // resource key.
                        brush = (Brush)colorConverter.ConvertFromString(colorString);
                    }
                    catch
                    {
                        // Gets thrown if color cannot be resolved > try to get via resource
                        brush = FindBrushResource(param1);
                    }
                }
            }
            else
            {
                throw new SiCLuaException("Wrong argument type (string or Color expected).");
            }

            // The indexer replaces any existing entry under this key.
            Application.Current.Resources[resourceKey] = brush;
        }

        /// <summary>
        /// Application.FindResource throws when the key is missing. A found Color is wrapped in a
        /// SolidColorBrush, and any other type throws InvalidOperationException.
        /// </summary>
        private static Brush FindBrushResource(object arg)
        {
            object resource = Application.Current.FindResource(arg);
            if (resource is Brush)
            {
                return (Brush)resource;
            }
            else if (resource is Color)
            {
                return new SolidColorBrush((Color)resource);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Cannot Convert {0} to Brush", resource ?? "<null>"));
            }
        }

        [SiCLuaFunction("FireJsonTestLog", "Generates a simple tests log entry and pases it to nlog")]
        public static void LuaFunction_FireJsonTestLog(object sender, SiCAPILuaEventArgs args)
        {
            int count = args.Parameters.Count;

            if (count != 1)
            {
                throw new SiCLuaException("Wrong numbers of arguments (1 expected).");
            }
            object param1 = args.Parameters[0];

            // The new GUID gives each log entry its own id.
            Tuple<Guid, object> tuple = new Tuple<Guid, object>(Guid.NewGuid(), param1);

            // Json.NET writes the tuple as {"Item1": guid, "Item2": value}, which is then logged
            // at info level under the "Analytics" logger name.
            var jsonString = JsonConvert.SerializeObject(tuple);

            //Log directly
            SiCLogger.LogWithLoggerName(SiELogLevel.LOG_INFO, "Analytics", jsonString);

        }
    }
}
