// Stands in for the survey library's EvvovikSurvey: its Initialize starts the browser engine.
using System.Reflection;
using CefSharp;

namespace Evvovik.Survey
{
    public static class EvvovikSurvey
    {
        public static void Initialize(Assembly dataAssembly)
        {
            Cef.Initialize();
        }
    }
}
