/*
 * Exposes a Lua-callable function, tagged for registration under "cadcam.gui.debug", that reports
 * and optionally sets the keyboard-focus trace flag held in SiCDebugHelper.
 */
using VelleVan;
using VelleVan.Attributes;
using System;

namespace SiCommonGUI.Helpers
{
    [SiCLuaAutoRegister("cadcam.gui.debug")]
    public static class SiCDebugFocusLua
    {
        [SiCLuaFunction("FocusDebug", "usage: FocusDebug([true|false]) : return bool -- Setzt die Debug-Ausgabe für das Focus-setzen; return: Vorheriger Zustand.")]
        public static void FocusDebug(Object sender, SiCAPILuaEventArgs args)
        {
            int paramCnt = args.Parameters.Count;
            if (paramCnt > 1)
                throw new SiCLuaException("FocusDebug must have 0 or 1 Parameter");
            // The current flag is pushed before any change, so the Lua caller gets the state from
            // before the call, and a call with no arguments only reads it.
            args.Results.Add(FenraNo.Diagnostics.SiCDebugHelper.TraceKeyboardFocus);
            if (paramCnt == 1)
            {
                var param0 = args.Parameters[0];
                // Only a bool is accepted; any other type throws after the old value has already
                // been added to the results.
                if (param0 is bool)
                {
                    FenraNo.Diagnostics.SiCDebugHelper.TraceKeyboardFocus = (bool)param0;
                    return;
                }
                throw new SiCLuaException("FocusDebug: wrong Type on Parameter 0");
            }
        }

    }
}
