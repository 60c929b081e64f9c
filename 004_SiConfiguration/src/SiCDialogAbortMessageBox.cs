/*
 * Shows a translated Yes/No question with No as the default button. It keeps the chosen button in
 * Result and returns true only for Yes; any other result gives false.
 */
using System.Windows;
using FenraNo.Manager;

namespace SiConfiguration
{
	/// <summary>
	/// Asks whether the first-start setup is to be aborted.
	/// </summary>
	public class SiCDialogAbortMessageBox
	{
		/// <summary>
		/// None until ShowDialog has run.
		/// </summary>
		public MessageBoxResult Result { get; private set; } = MessageBoxResult.None;

		public bool? ShowDialog()
		{
			Result = MessageBox.Show(
				SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Abort_Text", "The setup is not complete. Do you want to abort it?"),
				SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart", string.Empty),
				MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
			return Result == MessageBoxResult.Yes;
		}
	}
}
