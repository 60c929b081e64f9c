/*
 * Routed command that carries a Lua script string and a file flag; RunScript wraps them in a
 * SiCAPIMessageLuaRun message and sends it.
 */
using VelleVan;

namespace SiCommonGUI.Commands {
    public class SiCLuaCommand : SiCCommandBase {
        private string luascript;
        public string Luascript { 
            get => luascript;
            set => luascript = value; 
        }

        private bool isluaScriptFile;
        public bool IsluaScriptFile {
            get => isluaScriptFile;
            set => isluaScriptFile = value;
        }

        public SiCLuaCommand(string script, bool isScriptFile,string text, string name, System.Type ownerType, bool enabled, bool active) : base(text, name, ownerType, enabled, active) {
            Luascript = script;
            IsluaScriptFile = isScriptFile;
        }

        /// <summary>
        /// Runs the given lua-script using the new api
        /// </summary>
        public void RunScript() {
            // A command flagged as a script file returns here without sending, so only inline
            // scripts reach the message, always with the flag false.
            if (IsluaScriptFile) {
                return;
            }

            SiCAPIMessageLuaRun luaRun = new SiCAPIMessageLuaRun(Luascript, IsluaScriptFile);
            luaRun.Send();
        }
    }
}
