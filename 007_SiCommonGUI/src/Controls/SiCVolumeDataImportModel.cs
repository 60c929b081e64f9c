/*
 * Selection list model for volume data import. It builds an item model for each volume info, finds
 * existing ones by ID, and sets SelectedItem when an update marks an item selected. Changing
 * SelectedItem raises SelectedItemChanged. FolderPath holds a folder path string and is empty by
 * default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls;

public class SiCVolumeDataImportModel : SiCSelectionListModel<SiCVolumeDataImportItemModel, SiSVolumeInfo>
{
	/// <summary>
	/// The change callback fires on every value change, including changes made through bindings.
	/// </summary>
	public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(SiCVolumeDataImportItemModel), typeof(SiCVolumeDataImportModel), new FrameworkPropertyMetadata(null, OnSelectedItemChanged));

	public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(SiCVolumeDataImportModel), new FrameworkPropertyMetadata(string.Empty));

	public event EventHandler SelectedItemChanged;

	[Browsable(true)]
	[Category("Evvovik")]
	[Description("Der selektierte Listeneintrag")]
	public SiCVolumeDataImportItemModel SelectedItem
	{
		get
		{
			return (SiCVolumeDataImportItemModel)GetValue(SelectedItemProperty);
		}
		set
		{
			SetValue(SelectedItemProperty, value);
		}
	}

	private static void OnSelectedItemChanged(object sender, DependencyPropertyChangedEventArgs args)
	{
		SiCVolumeDataImportModel siCVolumeDataImportModel = sender as SiCVolumeDataImportModel;
		// Handlers receive the model itself as sender and must read SelectedItem to get the new
		// value.
		siCVolumeDataImportModel?.SelectedItemChanged?.Invoke(siCVolumeDataImportModel, new EventArgs());
	}

	[Browsable(true)]
	[Category("Evvovik")]
	[Description("Pfad des selektierten Ordners")]
	public string FolderPath
	{
		get
		{
			return (string)GetValue(FolderPathProperty);
		}
		set
		{
			SetValue(FolderPathProperty, value);
		}
	}

	protected override SiCVolumeDataImportItemModel CreateItemModel(SiSVolumeInfo info)
	{
		var siCVolumeDataImportItemModel = new SiCVolumeDataImportItemModel(info);
		return siCVolumeDataImportItemModel;
	}

	protected override void OnItemUpdated(SiSVolumeInfo info, SiCVolumeDataImportItemModel itemModel)
	{
		base.OnItemUpdated(info, itemModel);
		// Only selection is picked up here. An item that becomes deselected does not clear
		// SelectedItem.
		if (itemModel.IsSelected)
		{
			SelectedItem = itemModel;
		}
	}

	public override object GetSelectedItem()
	{
		return SelectedItem;
	}

	protected override SiCVolumeDataImportItemModel GetItemModel(SiSVolumeInfo info)
	{
		// Matches ID against m_uiID. It returns null when no item has that ID, and the first match
		// when several do.
		SiCVolumeDataImportItemModel siCVolumeDataImportItemModel = Enumerable.FirstOrDefault(Enumerable.Where(Enumerable.OfType<SiCVolumeDataImportItemModel>(Items), (SiCVolumeDataImportItemModel item) => item.ID == info.m_uiID));
		return siCVolumeDataImportItemModel;
	}
}
