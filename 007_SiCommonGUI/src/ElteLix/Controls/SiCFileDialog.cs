using System;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using VelleVan.Consts;
using FenraNo.CustomControls;
using System.IO;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Static entry for one dialog request: shows the system open or save dialog, writes the user's
    /// choices back into the same data object, then confirms it with the caller's pointer.
    /// </summary>
    public class SiCFileDialog
    {
        /// <summary>
        /// Gets called from Backend, when SGUI-Process is the client.
        /// Delegates the request to the corresponding function, according to the type 
        /// of file dialog given with data.
        /// </summary>
        public static void ShowFileDialog(SiSFileDialogData data, IntPtr ptrData)
        {
            // The same new object is passed to HideAllChildWindows and UnhideAllChildWindows
            // below, which pairs the two calls.
            object oHandle = new object();
            SiCWindowService.HideAllChildWindows(oHandle);

            switch (data.m_eFileDialogType)
            {
                case SiEFileDialogType.Open:
                    OpenFileDialog(data);
                    break;

                case SiEFileDialogType.Save:
                    SaveFileDialog(data);
                    break;

                default:
                    // An unknown dialog type throws here, before Confirm and before the windows
                    // are unhidden.
                    throw new NotSupportedException();
            }

            try
            {
                VelleVan.SiCAPIMessageGUIShowFileDialog.Confirm(data, ptrData);
            }
            catch (Exception e)
            {
                // The inner exception is kept and the failing call's name becomes the message;
                // UnhideAllChildWindows below is not reached on this path.
                throw new ApplicationException("SiCAPIMessageGUIShowFileDialog.Confirm", e);
            }

            SiCWindowService.UnhideAllChildWindows(oHandle);
        }

        /// <summary>
        /// Opens a FileDialog for opening a file and writes params, chosen by user, to <see cref="SiSFileDialogData"/>.
        /// </summary>
        private static void OpenFileDialog(SiSFileDialogData data)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            ApplyCommonDialogData(dlg, data);

            dlg.ReadOnlyChecked = data.m_bReadOnlyChecked;
            dlg.ShowReadOnly = data.m_bShowReadOnly;
            dlg.Multiselect = data.m_bMultiSelect;

            // With a main window the dialog is modal to it; with no running application or no main
            // window it opens without an owner.
            Window owner = Application.Current?.MainWindow;
            if (owner != null)
            {
                // ShowDialog returns a nullable bool, so m_bResult is true only when the user
                // confirmed.
                data.m_bResult = dlg.ShowDialog(owner);
            }
            else
            {
                data.m_bResult = dlg.ShowDialog();
            }

            ApplyCommonUserData(data, dlg);
        }

        /// <summary>
        /// Opens a FileDialog for saving a file and writes params, chosen by user, to <see cref="SiSFileDialogData"/>.
        /// </summary>
        private static void SaveFileDialog(SiSFileDialogData data)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            ApplyCommonDialogData(dlg, data);

            dlg.CreatePrompt = data.m_bCreatePrompt;
            dlg.OverwritePrompt = data.m_bOverwritePrompt;

            Window owner = Application.Current?.MainWindow;
            if (owner != null)
            {
                data.m_bResult = dlg.ShowDialog(owner);
            }
            else
            {
                data.m_bResult = dlg.ShowDialog();
            }

            ApplyCommonUserData(data, dlg);
        }

        /// <summary>
        /// Initializes a FileDialog with all necessary properties, given with param data.
        /// </summary>
        private static void ApplyCommonDialogData(FileDialog dlg, SiSFileDialogData data)
        {
            // With a null dialog no setting is applied.
            if(dlg == null)
            {
                return;
            }

            dlg.AddExtension = data.m_bAddExtension;
            dlg.CheckFileExists = data.m_bCheckFileExists;
            dlg.CheckPathExists = data.m_bCheckPathExists;
            dlg.DefaultExt = data.m_sDefaultExt;

            //set only to first file in list, no idea on how to set multiple files at once
            if (data.m_aFileNames.Count > 0)
            {
                // Only the first name is preselected; with an empty list the dialog keeps its
                // default FileName.
                dlg.FileName = data.m_aFileNames[0];
            }

            dlg.Filter = data.m_sFilter;
            // FileDialog counts FilterIndex from 1, matching the order of pairs in Filter.
            dlg.FilterIndex = data.m_iFilterIndex;
            if (!string.IsNullOrWhiteSpace(data.m_sInitialDirectory))
            {
                // A blank or whitespace directory keeps the dialog's default; a relative one is
                // resolved against the process's current directory.
                dlg.InitialDirectory = System.IO.Path.GetFullPath(data.m_sInitialDirectory);
            }
            dlg.Title = data.m_sTitle;
            dlg.ValidateNames = data.m_bValidateNames;
        }

        /// <summary>
        /// Writes params, chosen by user, to <see cref="SiSFileDialogData"/>.
        /// </summary>
        private static void ApplyCommonUserData(SiSFileDialogData data, FileDialog dlg)
        {
            // Both name lists are replaced, not merged, by what the dialog holds after closing.
            data.m_aFileNames.Clear();
            for (int i = 0; i < dlg.FileNames.Length; i++ )
            {
                data.m_aFileNames.Add(dlg.FileNames[i]);
            }

            data.m_aSafeFileNames.Clear();
            for (int i = 0; i < dlg.SafeFileNames.Length; i++)
            {
                data.m_aSafeFileNames.Add(dlg.SafeFileNames[i]);
            }

            // Reports back the filter the user last selected.
            data.m_iFilterIndex = dlg.FilterIndex;
        }
    }
}
