/*
 * Tests SiCSurveyFileUploader against HTTP services that it finds through a discovery setting held
 * in a process-wide environment variable. The first test uploads a three-byte temporary file to a
 * local logging-forwarder service and expects the bytes to arrive whole. The second runs a minimal
 * HttpListener that reports a partial transfer and expects an abort to end the upload task. Both
 * tests clear the variable and delete the file in finally blocks, so later tests do not inherit
 * them.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Evvovik.LoggingForwarderService;
using Evvovik.Discovery;
using Evvovik.Survey;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCSurveyFileUploaderTests
    {
        [Fact]
        public async Task SurveyFileReachesTheDiscoveredLoggingForwarder()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            using (var service = new LoggingForwarderServiceStandIn("key"))
            {
                // The only link from the uploader to the local service is this environment
                // variable.
                Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, service.BaseAddress.ToString());
                try
                {
                    await new SiCSurveyFileUploader("key", file).UploadFile();

                    Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(service.Files.Values));
                    Assert.Empty(service.KeptProgress);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, null);
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public async Task AbortWhileTheServerIsStillReceivingEndsTheUpload()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // that HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            // A service that has received one of the three bytes so far.
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                // Serves requests until the listener stops. Paths under /files get a new GUID as a
                // JSON string, a GET under /uploads/ reports 1 of 3 bytes transferred, and every
                // other request gets an empty body. Each request body is read to the end before
                // the reply.
                _ = Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        // GetContextAsync throws once the listener is closed at the end of the
                        // using block, and that ends this loop.
                        try { context = await listener.GetContextAsync(); }
                        catch (Exception) { return; }
                        string path = context.Request.Url.AbsolutePath;
                        string json = path.StartsWith("/files") ? "\"" + Guid.NewGuid() + "\""
                            : path.StartsWith("/uploads/") && context.Request.HttpMethod == "GET" ? "{\"TotalBytesToTransfer\":3,\"TotalBytesTransferred\":1}" : "";
                        context.Request.InputStream.CopyTo(Stream.Null);
                        byte[] body = Encoding.UTF8.GetBytes(json);
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, address);
                try
                {
                    var uploader = new SiCSurveyFileUploader("key", file);
                    // RunContinuationsAsynchronously stops the awaiting test from continuing
                    // inline inside the uploader's event handler.
                    var polled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    uploader.ProgressChanged += (sender, e) => { if (e.IsRemoteProgress) polled.TrySetResult(true); };
                    Task upload = uploader.UploadFile();
                    // WhenAny returns the polled task only if a remote progress report arrived
                    // within ten seconds. Otherwise it returns the delay task and the assertion
                    // fails.
                    Assert.Same(polled.Task, await Task.WhenAny(polled.Task, Task.Delay(10000)));
                    // The user aborts between two polls.
                    await Task.Delay(300);
                    await uploader.AbortUpload();

                    // The server never reports more than 1 of 3 bytes, so the upload can finish
                    // within ten seconds only if the abort ends it.
                    Assert.Same(upload, await Task.WhenAny(upload, Task.Delay(10000)));
                }
                finally
                {
                    Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, null);
                    File.Delete(file);
                }
            }
        }
    }
}
