/*
 * Holds the choice of time periods for deleting files: SiSDialogDeleteFileInfo entries kept by
 * period, plus a list of their translated names that a combo box displays. Update adds, removes or
 * clears entries from incoming dialog messages. FillResponseData returns the entry at
 * SelectedIndex in the internal list, so the display list's order must match it. A culture change
 * rebuilds the display names from the stored entries in their order.
 */
namespace SiCommonGUI.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel;
	using FenraNo.Manager;

	public class SiCDialogDeleteFileViewModel : DependencyObject, SiIMessageDataContainer<SiSDialogInfo>
	{
		/// <summary>
		/// The stored entries from which the display list can be rebuilt; at most one entry per
		/// period is kept.
		/// </summary>
		private List<SiSDialogDeleteFileInfo> _deleteFileInfoList;
		public static readonly DependencyProperty DeleteFileListProperty = DependencyProperty.Register("DeleteFileList", typeof(ObservableCollection<String>), typeof(SiCDialogDeleteFileViewModel), new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(SiCDialogDeleteFileViewModel), new FrameworkPropertyMetadata(0));

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Eine Liste, mit Zeiträumen zu löschender Dateien.")]
		public ObservableCollection<String> DeleteFileList
		{
			get { return (ObservableCollection<String>)GetValue(DeleteFileListProperty); }
			set { SetValue(DeleteFileListProperty, value); }
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt den selektierten Eintrag der Delete File Combobox an.")]
		public int SelectedIndex
		{
			get { return (int)GetValue(SelectedIndexProperty); }
			set { SetValue(SelectedIndexProperty, value); }
		}

		public SiCDialogDeleteFileViewModel()
		{
			_deleteFileInfoList = new List<SiSDialogDeleteFileInfo>();
			DeleteFileList = new ObservableCollection<string>();
			SiCLanguageManager.CultureChanged += SiCLanguageManager_CultureChanged;
		}

		public void FillResponseData(ref SiSDialogInfo responseData)
		{
			// The reply is always marked UPDATE. Without a valid selection, its
			// m_deleteFileInfoList is left as it was.
			responseData.eMsgAction = SiEMessageAction.UPDATE;
			SiSDialogDeleteFileInfo deleteFileInfo;
			// A SelectedIndex outside the entry list, such as -1 or any index of an empty list, gives no entry.
			deleteFileInfo = (SelectedIndex >= 0 && SelectedIndex < _deleteFileInfoList.Count) ? _deleteFileInfoList[SelectedIndex] : null;
			if ( deleteFileInfo != null )
			{
				// This marks the stored entry object itself, which stays in the internal list.
				deleteFileInfo.eMsgAction = SiEMessageAction.UPDATE;
			    responseData.m_deleteFileInfoList = new List<SiSDialogDeleteFileInfo>();
				responseData.m_deleteFileInfoList.Add(deleteFileInfo);
			}
		}

		public void Update(SiSDialogInfo dialogInfo)
		{
			// A message without a list is ignored, even a DELETE. A top-level DELETE with a list
			// clears everything, whatever the list holds.
			if (dialogInfo.m_deleteFileInfoList != null)
			{
				switch (dialogInfo.eMsgAction)
				{
					case SiEMessageAction.CREATE:
					case SiEMessageAction.UPDATE:
						foreach (var deleteFileInfo in dialogInfo.m_deleteFileInfoList)
						{
							// Per entry, CREATE or UPDATE add the period once, and DELETE removes
							// it. Example: entries A and B created, then a message with A as
							// DELETE, leave only B in both lists.
							if ((deleteFileInfo.eMsgAction == SiEMessageAction.CREATE) || (deleteFileInfo.eMsgAction == SiEMessageAction.UPDATE))
							{
								if (!_deleteFileInfoList.Any(item => item.m_eDeleteFileTimePeriod == deleteFileInfo.m_eDeleteFileTimePeriod))
								{
									_deleteFileInfoList.Add(deleteFileInfo);
								}

								// Display entries are matched by the translated text of
								// IDS_Dialog_<period>, with an empty fallback, not by period.
								if (!DeleteFileList.Contains(SiCLanguageManager.TranslateString(String.Format("IDS_Dialog_{0}", deleteFileInfo.m_eDeleteFileTimePeriod), "")))
								{
									DeleteFileList.Add(SiCLanguageManager.TranslateString(String.Format("IDS_Dialog_{0}", deleteFileInfo.m_eDeleteFileTimePeriod), ""));
								}
							}
							else if (deleteFileInfo.eMsgAction == SiEMessageAction.DELETE)
							{
								if (_deleteFileInfoList.Any(item => item.m_eDeleteFileTimePeriod == deleteFileInfo.m_eDeleteFileTimePeriod))
								{
									_deleteFileInfoList.RemoveAll(item => item.m_eDeleteFileTimePeriod == deleteFileInfo.m_eDeleteFileTimePeriod);
								}

								if (DeleteFileList.Contains(SiCLanguageManager.TranslateString(String.Format("IDS_Dialog_{0}", deleteFileInfo.m_eDeleteFileTimePeriod), "")))
								{
									DeleteFileList.Remove(SiCLanguageManager.TranslateString(String.Format("IDS_Dialog_{0}", deleteFileInfo.m_eDeleteFileTimePeriod), ""));
								}
							}
						}
						break;
					case SiEMessageAction.DELETE:
						_deleteFileInfoList.Clear();
						DeleteFileList.Clear();
						break;

				}
			}
		}

		/// <summary>
		/// Rebuilds the display names in the order of the stored entries after a language switch;
		/// SelectedIndex is not touched.
		/// </summary>
		private void SiCLanguageManager_CultureChanged( object sender, CultureChangeEventArgs e )
		{
			DeleteFileList.Clear();
			foreach(var deleteFileInfo in _deleteFileInfoList)
			{
				DeleteFileList.Add(SiCLanguageManager.TranslateString(String.Format("IDS_Dialog_{0}", deleteFileInfo.m_eDeleteFileTimePeriod), ""));
			}
		}
	}
}
