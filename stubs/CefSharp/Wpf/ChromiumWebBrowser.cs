// Stands in for CefSharp's WPF browser control. It renders nothing: setting Address asks the
// request handler, loads the page's source and, having no user and no script, submits the
// page's form as a login page's script would.
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IBrowser, IFrame
    {
        private static readonly HttpClient Client = new HttpClient();
        private string _address;
        private string _source = string.Empty;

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
                    _source = await Client.GetStringAsync(url);
                }
                catch (HttpRequestException)
                {
                    // Like a browser showing its error page, the navigation ends here.
                    _source = string.Empty;
                    return;
                }
                Match action = Regex.Match(_source, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                url = action.Success ? new Uri(new Uri(url), WebUtility.HtmlDecode(action.Groups[1].Value)).ToString() : null;
            }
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
