/*
 * Picks the product configuration from the running executable's file name. It takes the last path
 * segment, upper-cases it and removes fixed fragments, then maps the result to a configuration
 * class, with the default class as the fallback. Each call returns a new instance.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCConfigurationFactory
    {
        public static SiIConfiguration GetProductConfiguration()
        {
            SiIConfiguration config = null;
            string appExe = System.Windows.Forms.Application.ExecutablePath;
            // Takes the last backslash-separated segment of the path, which is the file name with
            // its extension.
            string appExeNameOnly = appExe.Split('\\')[appExe.Split('\\').Length - 1];
            // Fragments are removed wherever they occur, and SW4 goes before SW. CerecSW4.exe
            // becomes CERECSW4 and then CEREC; removing SW first would leave CEREC4, which matches
            // no case.
            appExeNameOnly = appExeNameOnly.ToUpper().Replace(".EXE", "").Replace("WIN10", "").Replace("SW4", "").Replace("SW", "");
            System.Console.WriteLine(appExeNameOnly);
            switch (appExeNameOnly)
            {
                case "CEREC":
                    config = new SiCConfigurationCerec();
                    break;
                case "CEREC ORTHO":
                    config = new SiCConfigurationOrtho();
                    break;
                case "CONNECT":
                    config = new SiCConfigurationCerecConnect();
                    break;
                case "INLAB CAM":
                case "INLABCAM":
                    config = new SiCConfigurationInLabStack();
                    break;
                case "INLAB":
                    config = new SiCConfigurationInLab();
                    break;
                case "PREPCHECK":
                    config = new SiCConfigurationPrepCheck();
                    break;
                // Any name left with extra characters, such as spaces or digits, falls through to
                // here.
                default:
                    config = new SiCConfigurationDefault();
                    break;
            }
            return config;
        }
    }
}
