namespace Evvovik.Survey
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Discovery;
    using Discovery.Configuration;
    using global::Evvovik.LoggingForwarderService;
    using global::Evvovik.LoggingForwarderService.Net.Http;
    using Evvovik.Discovery.DTO;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Net;
    using Net.Http;
    using Threading;
    using Web;
    using ServiceConsumer = Registration.ServiceConsumer;
    using Subnet = Net.Subnet;

    /// <summary>
    ///     Class that allows for the file upload of a survey E.g. diagnostic files.
    /// </summary>
    public class SiCSurveyFileUploader
    {
        private readonly string _apiKey;
        private readonly string _filePath;
        /// <summary>
        /// Given to the certificate-pinning HTTP client factory, which every discovery,
        /// registration and upload client built here shares.
        /// </summary>
        private const string _PUBLIC_KEY = @"MIIBCgKCAQEA9t3xCDV7g1Bz4Y6cp2D3ziYHutSi1mX+XpHJnYIUR2Pahdejg2GsQWp2fI9Eg2pFbp41XkCb8GrTge382jvo/06Mjf/RPtM1z2pVGJbrhz9qM/elU6eXHGsM/R4p+THTJVSzqn9iTVz79TsUSkLSDh7nhJH48ygPa9pORsPL5/oJIZv88baHRC8g5Alzjf/BLxr0uShxsK8DEqpyqEwetVh4tJpCtLPTEJ5TyRledBRDFy0IT4A0XIhJK05FjdVIfpdKKZJ66sRjNPcQQkqIPU3HIgTQ0Rs2j12kVho4v6iYY/ywwQKavMOO1c09g7aU86SXtdGuN2MJqDgn1G7f0wIDAQAB";
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private readonly ILoggingForwarderClient _loggingClient;
        private Guid _packageId;
        private bool _completed;

        /// <summary>
        ///     Explicit constructor for creation of survey data uploader instance.
        /// </summary>
        /// <param name="apiKey">Key used to access the remote logging server service.</param>
        /// <param name="filePath">Path to the file to upload.</param>
        /// <param name="loggingForwarderServiceIpAddress">(Optional) Preconfigured URL to the LoggingForwarderService.</param>
        /// <param name="loggingForwarderServicePort">(Optional) Preconfigured URL to the LoggingForwarderService.</param>
        public SiCSurveyFileUploader(string apiKey, string filePath, string loggingForwarderServiceIpAddress = null,
            string loggingForwarderServicePort = null)
        {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(apiKey))
            {
                throw new ArgumentNullException("apiKey");
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            // The file must exist when the uploader is built. It is not checked again before the
            // upload starts.
            if (!File.Exists(filePath))
            {
                throw new ArgumentException("The provided file at '" + filePath + "' does not exist.", "filePath");
            }

            _apiKey = apiKey;
            _filePath = filePath;

            // Discovery runs during construction, so a constructor call can block and can throw
            // when no service is found.
            _loggingClient = RetrieveLogForwardingService();
        }

        /// <summary>
        ///     An event which is raised when the fileUpload's file transfer progress has changed. The UI components
        ///     may handle this event in order to populate progress bars, etc.
        /// </summary>
        public event EventHandler<SiCSurveyProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        ///     Asynchronous method to upload a file to the remote logging server.
        /// </summary>
        /// <returns>None.</returns>
        public async Task UploadFile()
        {
            // Handlers are attached before the upload starts so that the earliest state and
            // progress changes are reported.
            var watcher = new ProgressableContentWatcher(new DateTimeProvider());
            watcher.StateChanged += HandleStateChanged;
            watcher.ProgressChanged += HandleProgressChanged;

            // Awaiting this returns the package id that the remote progress polling and
            // AbortUpload depend on.
            _packageId = await _loggingClient.LogFileProgressable(_filePath, watcher, LogLevel.None,
                _tokenSource.Token);

            // Local progress events stop here, and server-side progress events take over.
            await MonitorRemoteUpload();
        }

        #region upload abort

        /// <summary>
        ///     Allows the caller to abort the current upload.
        /// </summary>
        /// <returns>None.</returns>
        public async Task AbortUpload()
        {
            // With false, every registered cancellation callback runs before any of their
            // exceptions are thrown together.
            _tokenSource.Cancel(false);

            // _packageId stays Guid.Empty until LogFileProgressable returns, so an abort before
            // then only cancels the token. Once monitoring has completed there is no remote upload
            // left to abort.
            if (_packageId != Guid.Empty && !_completed)
            {
                // The shared token was just cancelled, so it cannot be passed here.
                await _loggingClient.AbortUpload(_packageId, CancellationToken.None);
            }
        }

        #endregion

        /// <summary>
        ///     Method to handle the changing of the progress of file upload from the perspective of the local computer.
        /// </summary>
        /// <param name="watcher">.</param>
        protected virtual void OnProgressChanged(ProgressableContentWatcher watcher)
        {
            // Null times and false mark this event as progress measured on the local side.
            ProgressChanged?.Invoke(
                this,
                new SiCSurveyProgressChangedEventArgs(
                    watcher.TotalUploadSize,
                    watcher.BytesUploaded,
                    watcher.UploadPercentage,
                    null,
                    null,
                    false
                )
            );
        }

        /// <summary>
        ///     Method to handle the changing of the progress of file upload from the perspective of the remote server.
        /// </summary>
        /// <param name="remoteProgress"></param>
        protected virtual void OnProgressChanged(IUploadProgress remoteProgress)
        {
            // The true flag marks this event as progress reported by the server.
            ProgressChanged?.Invoke(
                this,
                new SiCSurveyProgressChangedEventArgs(
                    remoteProgress.TotalBytesToTransfer,
                    remoteProgress.TotalBytesTransferred,
                    remoteProgress.PercentTransferred,
                    remoteProgress.UploadStarted,
                    remoteProgress.EstimatedUploadEnd,
                    true
                )
            );
        }

        #region utility methods

        /// <summary>
        ///     Method to create a logging forwarding service discovery client.
        /// </summary>
        /// <param name="logger">Logger for the client.</param>
        /// <param name="httpClientFactory">Factory for a client to be internally created.</param>
        /// <param name="mimeTypeLookup">Instance of the mime type look up.</param>
        /// <returns>A logging forwarding service discovery client used to enumerate all targetable logging forwarding services.</returns>
        private static LoggingForwarderServiceDiscovery GetLfsDiscovery(ILogger logger,
            ServerCertificatePinningHttpClientFactory httpClientFactory, MimeTypeLookup mimeTypeLookup)
        {
            // Multicast endpoint and the two time spans used to find services on the local
            // network.
            var discoveryConfiguration =
                new InMemoryDiscoveryConfiguration(
                    new System.Net.IPEndPoint(System.Net.IPAddress.Parse("239.0.0.222"), 2222),
                    TimeSpan.FromSeconds(1),
                    TimeSpan.FromSeconds(5));

            // One network information instance is shared by the subnet, fingerprint and interface
            // address helpers.
            var networkInformation = new Thinktecture.Net.NetworkInformation.Adapters.NetworkInterfaceInformation();
            var subnet = new Subnet(networkInformation);
            var hardwareFingerprint = new HardwareInfo.HardwareFingerprint(networkInformation);
            var serviceConnectivity = new ServiceConnectivity(logger, httpClientFactory);
            var socketFactory = new SocketFactory();
            var threadingUtility = new ThreadingUtility();
            var periodicTaskFactory = new PeriodicTaskFactory(logger, threadingUtility);
            var networkInterfaceAddressInformation =
                new NetworkInterfaceAddressInformation(periodicTaskFactory, networkInformation);
            var multicastClientFactory =
                new MulticastClientFactory(logger, socketFactory, networkInterfaceAddressInformation);
            var discoveryMember =
                new DiscoveryMember(
                    logger,
                    subnet,
                    discoveryConfiguration,
                    hardwareFingerprint,
                    multicastClientFactory,
                    networkInformation,
                    networkInterfaceAddressInformation);
            var discoveryClient =
                new DiscoveryClient(logger, discoveryMember, discoveryConfiguration, threadingUtility, null);
            var registrationClientFactory = new Registration.RegistrationClientFactory(httpClientFactory);
            var serviceConsumer =
                new ServiceConsumer(logger, discoveryClient, serviceConnectivity, registrationClientFactory);
            var serviceClientFactory = new Registration.ServiceClientFactory(logger, serviceConnectivity,
                httpClientFactory);

            var lfsDiscovery = new LoggingForwarderServiceDiscovery(
                logger,
                serviceClientFactory,
                httpClientFactory,
                serviceConsumer,
                mimeTypeLookup);

            return lfsDiscovery;
        }

        /// <summary>
        ///     Retrieve the optimum logging forwarder service client given the conditions.
        /// </summary>
        /// <returns>The logging client to forward.</returns>
        private ILoggingForwarderClient RetrieveLogForwardingService()
        {
            // No logging providers are added, so messages from discovery are not written anywhere.
            var logFactory = new LoggerFactory();
            var logger = logFactory.CreateLogger<SiCSurveyFileUploader>();
            var httpClientFactory = new ServerCertificatePinningHttpClientFactory(_PUBLIC_KEY);
            var mimeTypeLookup = new MimeTypeLookup();

            var lfsDiscovery = GetLfsDiscovery(logger, httpClientFactory, mimeTypeLookup);

            // Blocks the constructor until discovery returns. Only the first client found is used,
            // and an empty result makes construction fail with the exception below.
            var client = lfsDiscovery.GetClients(_apiKey, "https", true, null, CancellationToken.None).Result
                .FirstOrDefault();

            if (client == null)
            {
                throw new InvalidOperationException(
                    "A LoggingForwarderService was not configured and could not be discovered automatically.");
            }

            return client;
        }

        /// <summary>
        ///     Asynchronous method to monitor the remote upload of a file to the remote logging server.
        /// </summary>
        /// <returns>None.</returns>
        private async Task MonitorRemoteUpload()
        {
            var finished = false;
            IUploadProgress oldProgress = null;

            while (!finished)
            {
                // A failed poll does not end the loop. It is retried after the delay.
                try
                {
                    var progress = await _loggingClient.GetUploadProgress(_packageId, CancellationToken.None);

                    // The first poll always raises the event; later polls raise it only when the
                    // transferred byte count has moved.
                    if (oldProgress == null || progress.TotalBytesTransferred != oldProgress.TotalBytesTransferred)
                    {
                        OnProgressChanged(progress);
                    }

                    oldProgress = progress;

                    // The loop ends when every byte has arrived, when the server reports an abort,
                    // or when the caller has cancelled.
                    if (progress.TotalBytesTransferred == progress.TotalBytesToTransfer || progress.AbortRequested ||
                        _tokenSource.IsCancellationRequested)
                    {
                        _completed = true;
                        finished = true;

                        // Progress is deleted unless the server reports an abort that this
                        // instance did not cancel itself.
                        if (!progress.AbortRequested || _tokenSource.IsCancellationRequested)
                        {
                            // Uses CancellationToken.None because the shared token may already be
                            // cancelled at this point.
                            await _loggingClient.DeleteUploadProgress(_packageId, CancellationToken.None);
                        }

                        break;
                    }
                }
                catch
                {
                }

                // Polls once per second. The delay ignores the cancellation token.
                await Task.Delay(1000);
            }
        }

        private void HandleProgressChanged(object sender, ProgressableContentWatcherProgressChangedEventArgs e)
        {
            // The sender must be the watcher. Both the state and progress events report its
            // current totals.
            var watcher = (ProgressableContentWatcher) sender;
            OnProgressChanged(watcher);
        }

        private void HandleStateChanged(object sender, ProgressableContentWatcherStateChangedEventArgs e)
        {
            var watcher = (ProgressableContentWatcher) sender;
            OnProgressChanged(watcher);
        }

        #endregion
    }
}
