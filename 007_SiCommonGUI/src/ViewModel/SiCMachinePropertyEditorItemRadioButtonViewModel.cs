/*
 * Shows a machine property as a radio-button list built from child list-item viewmodels. Updates
 * add children for Create, remove the child with a matching id for Remove, and update matching
 * children for any other action. Every child shares one generated group name. A collection-change
 * handler keeps IsFirst and IsLast right after each add, remove or reset. When a child becomes
 * selected, a message with a copy of the property and the chosen item's id is posted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Base;
using FenraNo.Collection;
using FenraNo.Collections;

namespace SiCommonGUI.ViewModel
{
	/// <summary>
	///   Defines a machinie property Editor list-item radiobutton viewmodel - class
	/// </summary>
	public class SiCMachinePropertyEditorItemRadioButtonViewModel : SiCMachinePropertyEditorItemViewModel
	{
		#region Fields
		/// <summary>
		/// Created on the first OnUpdate, with CollectionChanged hooked at that point.
		/// </summary>
		private SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel> _itemsVM;
		/// <summary>
		/// Generated once per instance as a GUID string and given to each child, so two radio
		/// properties never share a group.
		/// </summary>
		private string _groupName;
		#endregion Fields

		#region Properties
		public SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel> Items
		{
			get;
			private set;
		}
		#endregion Properties
        
		#region Constructors
		public SiCMachinePropertyEditorItemRadioButtonViewModel()
			: this(null)

		{ }

		public SiCMachinePropertyEditorItemRadioButtonViewModel(SiSMachinePropertyInfo originalValue)
			: base(originalValue)
		{
			Items = new SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel>(_itemsVM);
		}
		#endregion Constructors

		#region Public methods
		#endregion Public methods

		#region Protected methods
		/// <summary>
		/// Yields a fresh copy of each child's data, including its current selection, in collection
		/// order.
		/// </summary>
		private IEnumerable<SiSMachinePropertyListItemInfo> GetListItemsInfo()
		{
			foreach (SiCMachinePropertyEditorItemListItemViewModel item in _itemsVM)
			{
				yield return item.GetListItemInfo();
			}
		}

		protected override void OnOriginalValueChanged(VelleVan.Consts.SiSMachinePropertyInfo oldValue, VelleVan.Consts.SiSMachinePropertyInfo newValue)
		{
			base.OnOriginalValueChanged(oldValue, newValue);
		}

		/// <summary>
		/// The copy drops m_ListItems and sends only the chosen item's id in m_ListItemID.
		/// OriginalValue itself stays unchanged.
		/// </summary>
		private void SendCurrentState(int listItemId)
		{
			SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
			messageData.m_MachinePropertyInfo = SiCDeepCopyHelper.DeepCopy<SiSMachinePropertyInfo>(OriginalValue);
			messageData.m_MachinePropertyInfo.m_ListItems = null;
			messageData.m_MachinePropertyInfo.m_ListItemID = listItemId;
			messageData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.STMachineProperty);
			

			new SiCAPIMessageWFASelectionListLevel2(messageData).Post();
		}

		/// <summary>
		/// The group name and the collection are ensured before the items are processed, so the
		/// first update can already add children.
		/// </summary>
		protected override void OnUpdate(VelleVan.Consts.SiSMachinePropertyInfo updateValue)
		{
			base.OnUpdate(updateValue);

			if (string.IsNullOrEmpty(_groupName))
			{
				_groupName = Guid.NewGuid().ToString();
			}

			if (_itemsVM == null)
			{
				_itemsVM = new SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel>();
				_itemsVM.CollectionChanged += ItemsVM_CollectionChanged;
			}

			if (updateValue != null && updateValue.m_ListItems != null)
			{
				foreach (SiSMachinePropertyListItemInfo itemInfo in updateValue.m_ListItems)
				{
					// Create always adds a new child. Any other action is resolved against
					// existing children by m_MachinePropertyListItemID.
					if (itemInfo.eMsgAction == SiEMessageAction.Create)
					{
						SiCMachinePropertyEditorItemListItemViewModel vm = null;

						if (itemInfo != null)
						{
							vm = new SiCMachinePropertyEditorItemListItemViewModel(itemInfo);
							vm.GroupName = _groupName;
							vm.DependencyPropertyChanged += ListItem_DependencyPropertyChanged;
							vm.PropertyChanged += ListItem_PropertyChanged;
							_itemsVM.Add(vm);
						}
					}
					else
					{
						// remove first	because it is savier with this algorythm
						for (int i = _itemsVM.Count - 1; i >= 0; i--)
						{
							// The loop walks backwards, so RemoveAt does not shift indexes it has
							// yet to visit. It stops after a removal. Any other action updates
							// every child with that id.
							SiCMachinePropertyEditorItemListItemViewModel vm = _itemsVM[i];
							if (vm.OriginalValue.m_MachinePropertyListItemID == itemInfo.m_MachinePropertyListItemID)
							{
								if (itemInfo.eMsgAction == SiEMessageAction.Remove) // Remove or change
								{
									// Handlers are detached, so a removed child can no longer
									// trigger a send.
									_itemsVM.RemoveAt(i);
									vm.DependencyPropertyChanged -= ListItem_DependencyPropertyChanged;
									vm.PropertyChanged -= ListItem_PropertyChanged;
									break;
								}

								vm.Update(itemInfo, true);
							}
						} // End for
					} // End if
				}
			}
		}

		protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
		{
			base.OnUpdateOriginalValue(updateValue);
		}
		#endregion Protected methods

		#region Event delegates
		/// <summary>
		/// Only a child turning selected sends, so the deselection of the previous child stays
		/// silent. The send is deferred through the dispatcher at Render priority and reads Id when
		/// it runs.
		/// </summary>
		private void ListItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			SiCMachinePropertyEditorItemListItemViewModel selectedItemViewModel = sender as SiCMachinePropertyEditorItemListItemViewModel;

			if (selectedItemViewModel != null && selectedItemViewModel.IsSelected && e.PropertyName == "IsSelected")
			{
				Dispatcher.BeginInvoke(new Action(() => SendCurrentState(selectedItemViewModel.Id)), DispatcherPriority.Render);
			}
		}

		private void ListItem_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Example with three items: index 0 gets IsFirst, index 1 gets neither, index 2 gets
		/// IsLast. One item gets both. An empty collection changes nothing. Replace and Move do not
		/// recompute.
		/// </summary>
		private void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
			{
				// update first and last item
				if (_itemsVM.Count > 1)
				{
					for (int i = 0; i < _itemsVM.Count; i++)
					{
						SiCMachinePropertyEditorItemListItemViewModel item = _itemsVM[i];
						if (i == 0)
						{
							item.IsFirst = true;
							item.IsLast = false;
						}
						else if (i == _itemsVM.Count-1)
						{
							item.IsFirst = false;
							item.IsLast = true;
						}
						else
						{
							item.IsFirst = false;
							item.IsLast = false;
						}
					}
				}
				else if (_itemsVM.Count == 1)
				{
					_itemsVM[0].IsLast = true;
					_itemsVM[0].IsFirst = true;
				}
			}
		}
		#endregion Event delegates

		#region Private methods
		#endregion Private methods
	}
}
