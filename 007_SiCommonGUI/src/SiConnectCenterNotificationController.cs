/*
 * Sends a one-way start notification to a local service over a named pipe, on a background task
 * the caller does not wait for. The task gathers component versions, GPU data from SystemInfo, the
 * configured culture and the product name and version. GenerateJsonPayloadString packs the flags,
 * region and version fields into a JSON string through the private payload class. That string and
 * the other values go through a WCF channel built from the private service contract. A missing
 * endpoint is silently ignored, and other failures are logged as warnings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelleVan.Consts;
using SiCommonGUI.Consts;
using SiCommonGUI.Managers;
using FenraNo.Diagnostics;
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SiCommonGUI
{
    public class SiConnectCenterNotificationController : SiIConnectCenterNotificationController
    {
        public void SendStartNotificationForAutoUpdate()
        {
            Action A = new Action(() =>
            {
                SiCApplicationInformationManager appInfo = SiCApplicationInformationManager.Instance;
                var swComponents = appInfo.SWComponents;
                // TryGetValue does not throw on a missing key; it leaves the out variable at its
                // default, which then goes into the payload.
                swComponents.TryGetValue("BlockDB", out var blockDbVersion);
                swComponents.TryGetValue("ProcessDB", out var processDbVersion);
                swComponents.TryGetValue("Whitelist", out var whitelistVersion);
                JArray gpuInfo = SystemInfo.GpuInfo();
                string cultureInfoCode = SiCConfigurationManager.Instance.GetCulture();

                SiSProductInfo productInfo = appInfo.ProductInfo;
                var productVersionString = productInfo.sVersion;
                int numberPoints = productVersionString.Count(str => str == '.');
                if (numberPoints == 2)
                {
                    string[] version = productVersionString.ToString().Split(new[] { '.' }, 3);
                    string localChangeVersion = PlasticSCM.GetChangeset();
                    productVersionString = version[0] + "." + version[1] + ".0." + localChangeVersion;
                }

                string applicationBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string jsonPayload = GenerateJsonPayloadString(appInfo.IsJapanFlagActive,
                                                                appInfo.GetRegionISOThreeLettersName(),
                                                                blockDbVersion,
                                                                processDbVersion,
                                                                whitelistVersion,
                                                                gpuInfo);
                // call method in new contract (v2.3.2 for cc)
                var localUri = new Uri("net.pipe://localhost/EvvovikConnectCenterAutoUpdateEventManager");
                var namepipeBinding = new NetNamedPipeBinding();
                // The endpoint address and the named-pipe binding must match what the receiving
                // side listens on, or the call ends in EndpointNotFoundException.
                var factory = new ChannelFactory<IConnectCenterNotificationController>(namepipeBinding, new EndpointAddress(localUri));
                var channel = factory.CreateChannel();
                try
                {
                    // The operation is one-way, so the call does not wait for a reply from the
                    // receiver.
                    channel.NovaApplicationStarted(productInfo.sName, productVersionString, applicationBaseDirectory, cultureInfoCode, jsonPayload);
                }
                catch (Exception e)
                {
                    // This exception means nothing is listening on the pipe, which is treated as a
                    // normal case and not logged.
                    if (e is EndpointNotFoundException)
                    {
                        // nop everything is fine, connect center is just not running
                    }
                    else
                    {
                        SiCDebugHelper.Warning(new SiCCallSiteInfo(), "Cannot send app start notification to connect center. Exception={0}", e);
                    }
                }
            });

            // The task is not awaited, so the method returns at once. Anything thrown inside the
            // lambda outside the try block stays on the task and never reaches the caller.
            var task = Task.Run(A);
        }

        /// <summary>
        /// These JsonProperty names fix the JSON keys the receiver reads. Renaming a C# property
        /// leaves the wire format unchanged, while changing a PropertyName changes it.
        /// </summary>
        private class ConnectCenterJsonPayload
        {
            [JsonProperty(PropertyName = "IsJapanFlagActive")]
            public string IsJapanFlagActive { get; set; }

            [JsonProperty(PropertyName = "RegionISOThreeLettersName")]
            public string RegionISOThreeLettersName { get; set; }

            [JsonProperty(PropertyName = "BlockDBVersion")]
            public string BlockDbVersion { get; set; }

            [JsonProperty(PropertyName = "ProcessDBVersion")]
            public string ProcessDbVersion { get; set; }

            [JsonProperty(PropertyName = "GPUwhitelistVersion")]
            public string GPUwhitelistVersion { get; set; }

            [JsonProperty(PropertyName = "GpuInfo")]
            public JArray GpuInfo { get; set; }
        }

        /// <summary>
        /// The Name values fix the contract name and the operation name on the wire. The C# method
        /// NovaApplicationStarted is therefore sent as "NovaApplicationStartedV2".
        /// </summary>
        [ServiceContract(Name = "IConnectCenterNotificationController")]
        private interface IConnectCenterNotificationController
        {
            [OperationContract(IsOneWay = true, Name = "NovaApplicationStartedV2")]
            void NovaApplicationStarted(string productName, string version, string applicationBaseDirectory,
                string cultureInfoName, string jsonPayload);
        }

        /// <summary>
        /// The bool becomes the invariant "True" or "False". Any exception during the build,
        /// including a null region name reaching ToString, is logged, and the method returns an
        /// empty string, so the notification is still sent.
        /// </summary>
        private string GenerateJsonPayloadString(bool isJapanFlagActive, string regionISOThreeLattersName, string blockDbVersion, string processDbVersion, string gpuWhitelistVersion, JArray gpuInfo)
        {
            try
            {
                var payload = new ConnectCenterJsonPayload
                {
                    IsJapanFlagActive = isJapanFlagActive.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    RegionISOThreeLettersName = regionISOThreeLattersName.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    BlockDbVersion = blockDbVersion,
                    ProcessDbVersion = processDbVersion,
                    GPUwhitelistVersion = gpuWhitelistVersion,
                    GpuInfo = gpuInfo
                };

                // Null version strings serialize as JSON null values; they are not omitted.
                string json = JsonConvert.SerializeObject(payload);
                return json;
            }
            catch (Exception exception)
            {
                SiCDebugHelper.Warning(new SiCCallSiteInfo(), "Cannot serialize to json string because an exception occured. Exception={0}", exception);
            }
            return "";
            }
        }
}
