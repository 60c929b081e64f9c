using System;
using BackDragonTools;
using SiCommonGUI.Helpers;
using SiCommonResources.Properties;
using FenraNo.Manager;

namespace SiCommonGUI.Commands.WorkflowMessage
{
    /// <summary>
    /// C is the type of the action object e.g. menuitem (or command itself)
    /// T is the Attribute for this level offering its dedicated worklfow messages - nested to be commands
    /// </summary>
    public class SiCWFMLevel<C, T>
    {
        /// <summary>
        /// Looks up the command for c in level T; the cast throws InvalidCastException if the
        /// helper returns another type, while null passes through.
        /// </summary>
        public static SiCWFMCommand<C> Get(C c)
        {
            return (SiCWFMCommand<C>) SiCWFMHelper.Get(typeof(T), typeof(SiCWFMCommand<C>), c);
        }

        protected static String GetCommandTextResource(Enum e)
        {
            // The key is "IDS_" plus the enum member name, for example IDS_Save for Save; the
            // member name is used only when translation returns null.
            String resource = SiCLanguageManager.TranslateString("IDS_" + e, "");
            return resource ?? e.ToString();
        }
    }
}
