// Stands in for CefSharp's DefaultRequestHandler: lets every navigation go and cancels requests with a certificate error.
namespace CefSharp.Handler
{
    public class DefaultRequestHandler : IRequestHandler
    {
        public virtual bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return false;
        }

        public virtual bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }
    }
}
