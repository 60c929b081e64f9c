// Stands in for CefSharp's WPF browser control. It renders nothing: setting Address asks the
// request handler, loads the page's source (asking the handler about a certificate with errors)
// and, having no user and no script, submits the page's form as a login page's script would.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IBrowser, IFrame
    {
        private readonly HttpClient _client;
        private string _address;
        private string _source = string.Empty;

        public ChromiumWebBrowser()
        {
            _client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = OnCertificate });
        }

        public IRequestHandler RequestHandler { get; set; }

        public IFrame MainFrame => this;

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                Navigate(value);
            }
        }

        public Task<string> GetSourceAsync()
        {
            return Task.FromResult(_source);
        }

        private async void Navigate(string url)
        {
            while (url != null)
            {
                if (RequestHandler != null && RequestHandler.OnBeforeBrowse(this, this, this, new Request(url), false, false))
                {
                    return;
                }
                try
                {
                    _source = await _client.GetStringAsync(url);
                    Match action = Regex.Match(_source, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                    url = action.Success ? new Uri(new Uri(url), WebUtility.HtmlDecode(action.Groups[1].Value)).ToString() : null;
                }
                catch (Exception e)
                {
                    // Any failed load (no, a relative or an unreachable address, a refused
                    // certificate, a timeout) shows the error page, and the navigation ends here.
                    _source = "<html><body>" + WebUtility.HtmlEncode(e.Message) + "</body></html>";
                    return;
                }
            }
        }

        /// <summary>A certificate with errors is taken only when the request handler continues the request with it.</summary>
        private bool OnCertificate(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }
            CefErrorCode code = (errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0 ? CefErrorCode.CertCommonNameInvalid
                : chain != null && chain.ChainStatus.Any(status => status.Status == X509ChainStatusFlags.NotTimeValid) ? CefErrorCode.CertDateInvalid
                : CefErrorCode.CertAuthorityInvalid;
            var callback = new RequestCallback();
            return RequestHandler != null && RequestHandler.OnCertificateError(this, this, code, request.RequestUri.ToString(), new SslInfo(certificate), callback)
                && callback.Allowed;
        }

        private class RequestCallback : IRequestCallback
        {
            public bool Allowed { get; private set; }

            public void Continue(bool allow)
            {
                Allowed = allow;
            }
        }

        private class SslInfo : ISslInfo
        {
            public SslInfo(X509Certificate2 certificate)
            {
                X509Certificate = certificate;
            }

            public X509Certificate2 X509Certificate { get; }
        }

        private class Request : IRequest
        {
            public Request(string url)
            {
                Url = url;
            }

            public string Url { get; }
        }
    }
}
