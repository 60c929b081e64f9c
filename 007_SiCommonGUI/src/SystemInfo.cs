/*
 * Collects system details by running WMIC.exe from the system directory with a query string as its
 * arguments, then parsing its "key=value" text output into Json.NET objects. BIOS and
 * computer-system product data are gathered into one object and wrapped in an envelope with
 * source, context, name and data, then serialized to a string. GPU data comes back as an array
 * with one object per blank-line-separated block. GetWmiData merges every output line into one
 * object, while GetWmiDataArray starts a new object at each blank line.
 */
using System.Diagnostics;
using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SiCommonGUI
{
    /// <summary>
    /// Helps to get the desired system infos for the Evvovik Connect Center.
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Returns the Bios Information in a JSON string.
        /// </summary>
        public static string BiosInfo()
        {
            JObject payload = GetWmiData("bios list /format");
            // The anonymous type's member names become the envelope's JSON keys, and the WMIC
            // result sits under "data".
            var biosInfo = new {source = "application", context = "startup", name = "biosinfo", data = payload};
            string json = JsonConvert.SerializeObject(biosInfo);
            return json;
        }

        /// <summary>
        /// Returns the CsProduct Informations in a JSON string.
        /// </summary>
        public static string CsproductInfo()
        {
            JObject payload = GetWmiData("csproduct list /format");
            var biosInfo = new { source = "application", context = "startup", name = "csproduct", data = payload };
            string json = JsonConvert.SerializeObject(biosInfo);
            return json;
        }

        /// <summary>
        /// Returns the GPU information as a JSON object.
        /// </summary>
        public static JArray GpuInfo()
        {
            // Other interesting parameters are:
            // DriverDate, AvailableProtoTypes, InstalledDisplayDrivers
            return GetWmiDataArray("path Win32_VideoController GET Description,DriverVersion /format:list");
        }

        /// <summary>
        /// Reads standard output line by line until the stream ends. Blank lines are skipped and
        /// every kept pair goes into a single object, so a key appearing twice makes JObject.Add
        /// throw.
        /// </summary>
        private static JObject GetWmiData(string query)
        {
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = System.Environment.ExpandEnvironmentVariables("%SystemRoot%\\System32\\wbem\\WMIC.exe"),
                    Arguments = query,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };

            proc.Start();
            var data = new JObject();
            while (!proc.StandardOutput.EndOfStream)
            {
                var line = proc.StandardOutput.ReadLine();
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                var parts = line.Split('=');
                // Only lines that split into exactly two parts are kept. For example,
                // "Manufacturer=X" adds {"Manufacturer":"X"}, while a header line without '=' or a
                // value containing '=' is dropped.
                if (parts != null && parts.Length == 2)
                {
                    var prop = new JProperty(parts[0], parts[1]);
                    data.Add(prop);
                }
            }
            return data;
        }

        private static JArray GetWmiDataArray(string query)
        {
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = System.Environment.ExpandEnvironmentVariables("%SystemRoot%\\System32\\wbem\\WMIC.exe"),
                    Arguments = query,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };

            proc.Start();
            var dataArray = new JArray();
            JObject data = null;
            string output = proc.StandardOutput.ReadToEnd();
            // In some cases wmic return \r\r\n so we have to replace it by a simple \r\n so that the output parsing doesn't produce false realities for us :D
            output = output.Replace("\r\r\n", "\r\n");
            // Removing '\n' and splitting on '\r' turns "A=1\r\nB=2\r\n\r\nA=3\r\n" into "A=1",
            // "B=2", "", "A=3", "". Each empty element marks a blank line.
            string[] lines = output.Replace("\n", "").Split('\r');
            foreach (var line in lines)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // An object is created only at the first non-blank line of a block, so
                    // consecutive blank lines add no empty objects.
                    if (data == null)
                    {
                        data = new JObject();
                    }
                    var parts = line.Split('=');
                    if (parts != null && parts.Length == 2)
                    {
                        var prop = new JProperty(parts[0], parts[1]);
                        data.Add(prop);
                    }
                }
                else
                {
                    // A block is appended only when a blank element follows it. The empty element
                    // after the final '\r' closes the last block.
                    if (data != null)
                    {
                        dataArray.Add(data);
                        data = null;
                    }
                }
            }
            return dataArray;
        }
    }
}
