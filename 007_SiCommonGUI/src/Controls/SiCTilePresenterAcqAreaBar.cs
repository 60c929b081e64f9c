/*
 * Shows a bar for acquisition-area image lists. It registers itself with the selection list
 * manager, tracks the models added and removed, and exposes the first one as Model. Adding an item
 * makes the bar visible, and removing the last one collapses it. Each added model's events stay
 * subscribed until it is removed. Item-change events set IsFirstImage and IsLastImage from where
 * the selected item sits among the visible items, and property-change events collapse the bar when
 * no visible image item remains.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls;

public class SiCTilePresenterAcqAreaBar : SiCTilePresenterContainer
{
	public static readonly DependencyProperty ModelProperty;

	public static readonly DependencyProperty IsLastImageProperty;

	public static readonly DependencyProperty IsFirstImageProperty;

	[Browsable(true)]
	[Category("Evvovik")]
	[Description("Das SiCAcqAreaImage-Model als DependencyProperty")]
	public SiCAcqAreaImageModel Model
	{
		get
		{
			return (SiCAcqAreaImageModel)GetValue(ModelProperty);
		}
		set
		{
			SetValue(ModelProperty, value);
		}
	}

	[Browsable(true)]
	[Category("Evvovik")]
	[Description("Das bool LastImage als DependencyProperty")]
	public bool IsLastImage
	{
		get
		{
			return (bool)GetValue(IsLastImageProperty);
		}
		set
		{
			SetValue(IsLastImageProperty, value);
		}
	}

	[Browsable(true)]
	[Category("Evvovik")]
	[Description("Das bool-IsFirstImage als DependencyProperty")]
	public bool IsFirstImage
	{
		get
		{
			return (bool)GetValue(IsFirstImageProperty);
		}
		set
		{
			SetValue(IsFirstImageProperty, value);
		}
	}

	public SiCTilePresenterAcqAreaBar()
	{
		// Registration happens in the instance constructor, so every bar created is added to the
		// manager under this key.
		SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.SelectionListModelAcqAreaImage, this);
	}

	static SiCTilePresenterAcqAreaBar()
	{
		ModelProperty = DependencyProperty.Register("Model", typeof(SiCAcqAreaImageModel), typeof(SiCTilePresenterAcqAreaBar), new FrameworkPropertyMetadata(null));
		IsLastImageProperty = DependencyProperty.Register("IsLastImage", typeof(bool), typeof(SiCTilePresenterAcqAreaBar), new FrameworkPropertyMetadata(false));
		IsFirstImageProperty = DependencyProperty.Register("IsFirstImage", typeof(bool), typeof(SiCTilePresenterAcqAreaBar), new FrameworkPropertyMetadata(false));
		// Directs default style lookup to a style keyed by this type instead of the base
		// container's style.
		FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterAcqAreaBar), new FrameworkPropertyMetadata(typeof(SiCTilePresenterAcqAreaBar)));
	}

	public override void AddItem(object item, string parentkey = null)
	{
		// Any parentkey passed in is dropped, and the base always receives null.
		base.AddItem(item, null);
		SiCAcqAreaImageModel siCAcqAreaImageModel = item as SiCAcqAreaImageModel;
		if (siCAcqAreaImageModel != null)
		{
			siCAcqAreaImageModel.ItemChanged += ItemAcqAreaImageModel_ItemChanged;
			siCAcqAreaImageModel.PropertyChanged += ItemAcqAreaImageModel_PropertyChanged;
		}
		base.Visibility = Visibility.Visible;
		// Model is recomputed after each add or remove here, so it follows Items[0], or null when
		// the list is empty.
		UpdateModelProperty();
	}

	public override bool RemoveItem(object item)
	{
		bool num = base.RemoveItem(item);
		SiCAcqAreaImageModel siCAcqAreaImageModel = item as SiCAcqAreaImageModel;
		if (siCAcqAreaImageModel != null)
		{
			siCAcqAreaImageModel.ItemChanged -= ItemAcqAreaImageModel_ItemChanged;
			siCAcqAreaImageModel.PropertyChanged -= ItemAcqAreaImageModel_PropertyChanged;
		}
		if (base.Items.Count < 1)
		{
			base.Visibility = Visibility.Collapsed;
		}
		UpdateModelProperty();
		return true;
	}

	private void UpdateModelProperty()
	{
		if (base.Items != null && base.Items.Count > 0)
		{
			Model = base.Items[0] as SiCAcqAreaImageModel;
		}
		else
		{
			Model = null;
		}
	}

	private void ItemAcqAreaImageModel_ItemChanged(object sender, EventArgs e)
	{
		SiCAcqAreaImageItemModel siCAcqAreaImageItemModel = sender as SiCAcqAreaImageItemModel;
		// Only a selected item is handled. The sender must be an item model, and any other sender
		// is ignored.
		if (siCAcqAreaImageItemModel != null && siCAcqAreaImageItemModel.IsSelected)
		{
			// Position is judged among the visible items of Model, the first model in the list.
			// Take items A hidden, B visible and C visible: selecting B gives IsFirstImage true
			// and IsLastImage false, and selecting C gives the reverse.
			if (siCAcqAreaImageItemModel == Enumerable.FirstOrDefault(Enumerable.OfType<SiCAcqAreaImageItemModel>(Model.Items), (SiCAcqAreaImageItemModel item) => item.IsVisible))
			{
				// SetCurrentValue changes the effective value without replacing a binding or local
				// value on the property.
				SetCurrentValue(IsFirstImageProperty, value: true);
			}
			else
			{
				SetCurrentValue(IsFirstImageProperty, value: false);
			}
			if (siCAcqAreaImageItemModel == Enumerable.LastOrDefault(Enumerable.OfType<SiCAcqAreaImageItemModel>(Model.Items), (SiCAcqAreaImageItemModel item) => item.IsVisible))
			{
				SetCurrentValue(IsLastImageProperty, value: true);
			}
			else
			{
				SetCurrentValue(IsLastImageProperty, value: false);
			}
		}
	}

	private void ItemAcqAreaImageModel_PropertyChanged(object sender, EventArgs e)
	{
		SiCAcqAreaImageModel siCAcqAreaImageModel = sender as SiCAcqAreaImageModel;
		if (siCAcqAreaImageModel == null)
		{
			return;
		}
		// The bar collapses when no entry is visible, or when the first visible entry is not an
		// image item model.
		if (Enumerable.FirstOrDefault(siCAcqAreaImageModel.Items, (SiISelectionListItem x) => x.IsVisible) as SiCAcqAreaImageItemModel == null)
		{
			base.Visibility = Visibility.Collapsed;
		}
		else
		{
			base.Visibility = Visibility.Visible;
		}
	}
}
