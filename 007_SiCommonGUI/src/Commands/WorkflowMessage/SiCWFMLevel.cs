/*
 * Generic base for command groups. Get asks SiCWFMHelper for level T's command for message c, and
 * GetCommandTextResource translates enum names.
 */
using System;
using VelleVan;
using SiCommonGUI.Helpers;


namespace SiCommonGUI.Commands.WorkflowMessage {
    public class SiCWFMLevel<C, T> {

        static SiCWFMLevel() {
        }

        public static SiCWFMCommand<C> Get(C c) {
            return (SiCWFMCommand<C>) SiCWFMHelper.Get(typeof(T), typeof(SiCWFMCommand<C>), c);
        }

        protected static string GetCommandTextResource(Enum e) {
            string resourceId = "IDS_" + e;
            // For enum value Back the id is "IDS_Back". The enum name is used only when
            // TranslateString returns null.
            return FenraNo.Manager.SiCLanguageManager.TranslateString(resourceId, "") ?? e.ToString();
        }
    }
}
