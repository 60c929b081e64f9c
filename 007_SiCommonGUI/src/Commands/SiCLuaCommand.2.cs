/*
 * Wraps a Lua script, held either as text or as a file reference marked by a flag, in a routed UI
 * command so a view model can keep it and later run it by sending a Lua-run message. The enabled
 * and active state come from the base command.
 */
using System;
using BackDragonTools;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Configuration;
using SiCommonGUI.Content;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.PresentationLogic;
using SiCommonGUI.Views;
using SiCommonGUI.Views.Dialogs;
using FenraNo;
using FenraNo.Managers;
using SiCommonGUI.ViewModel.SelectionList;
using SiCommonGUI.Controls.SelectionList;
namespace SiCommonGUI.Commands
{
   public class SiCLuaCommand :SiCCommandBase
    {
        private String luascript;

        public String Luascript
        {
            get { return luascript; }
            set { luascript = value; }
        }

        private Boolean isluaScriptFile;

        public Boolean IsluaScriptFile
        {
            get { return isluaScriptFile; }
            set { isluaScriptFile = value; }
        }

       /// <summary>
        /// SiCLuaCommand
        /// </summary>
        /// <param name="text"></param>
        /// <param name="name"></param>
        /// <param name="ownerType"></param>
        public  SiCLuaCommand(string script, Boolean isScriptFile, string text, string name, Type ownerType, bool enabled, bool active)
                : base(text, name, ownerType, enabled,active)
        {
            // The script and flag are stored as given; nothing here checks for null or empty text.
            this.Luascript = script;
            this.IsluaScriptFile = isScriptFile;
        }
      

      
        /// <summary>
        /// Send SiCAPIMessageLuaRun.Send();
        /// </summary>
        public void RunScript()
        {
            // When the file flag is set the method returns without sending, so only scripts held
            // as text reach SiCAPIMessageLuaRun, and the flag passed along is then false.
            if(IsluaScriptFile == true)return;
            (new SiCAPIMessageLuaRun(this.Luascript,IsluaScriptFile)).Send();
        }
    }
}
