// Stands in for the survey library's EvvovikSurvey: its Initialize starts the browser engine, its UnInitialize shuts it down.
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

        public static void UnInitialize()
        {
            Cef.Shutdown();
        }
    }
}
