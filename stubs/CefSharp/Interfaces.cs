// Stands in for CefSharp's browser, frame, request and request handler interfaces.
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser
    {
        /// <summary>
        /// This stub lets Address be set. CefSharp's IWebBrowser gives Address read-only and loads
        /// a page through Load.
        /// </summary>
        string Address { get; set; }
        IRequestHandler RequestHandler { get; set; }
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IFrame
    {
        Task<string> GetSourceAsync();
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IRequestCallback
    {
        void Continue(bool allow);
    }

    public interface ISslInfo
    {
        X509Certificate2 X509Certificate { get; }
    }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);

        bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
    }

    public enum CefErrorCode
    {
        None = 0,
        CertCommonNameInvalid = -200,
        CertDateInvalid = -201,
        CertAuthorityInvalid = -202
    }
}
