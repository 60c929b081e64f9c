/*
 * Keeps a bindable list of per-device service rows in step with incoming service descriptions, and
 * sends a service back out as a message when its button is clicked. Assigning ServiceItems runs
 * the change callback, which merges each entry into ServiceItemsViewModel by service name.
 * Matching rows are updated, entries without a match are appended, and entries marked
 * RecordRemoved delete matching rows. The click command receives a row and wraps it in a one-entry
 * service list. It posts that list as either a level-2 selection-list message or a new-mill
 * selection response, depending on whether SelectionListKey is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;
using VelleVan;
using SiCommonResources;
using VelleVan.Consts;
using NLog;
using System.Windows.Media.Animation;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.TilePresenter
{
  /// <summary>
  /// Anzeige Service für bestimmte Maschine
  /// </summary>
  internal class SiCTilePresenterDeviceServiceControl : SiCTilePresenterItemControl
  {
    #region [public] {dependency properties}
    [Browsable(true), Category("Evvovik"), Description("Enthält die Service die für eine bestimmte Maschine zu verfügung stehen")]
    public List<SiSConfigDeviceServiceItemInfo> ServiceItems
    {
      get { return (List<SiSConfigDeviceServiceItemInfo>)GetValue(ServiceItemsProperty); }
      set                                                             { SetValue(ServiceItemsProperty, value);         }
   }

    /// <summary>
    /// This is the input side. Only this property has a change callback, so the view-model list
    /// below is rebuilt only when a new list is assigned here. Editing the assigned list in place
    /// does nothing.
    /// </summary>
    public static readonly DependencyProperty ServiceItemsProperty = 
      DependencyProperty.Register("ServiceItems",propertyType: typeof(List<SiSConfigDeviceServiceItemInfo>) ,ownerType: typeof(SiCTilePresenterDeviceServiceControl),typeMetadata: new FrameworkPropertyMetadata(propertyChangedCallback: ServiceItemsPropertyChanged));

    [Browsable(true), Category("Evvovik"), Description("Enthält die Service die für eine bestimmte Maschine zu verfügung stehen")]
    public BindingList<SiCTilePresenterDeviceServiceItem> ServiceItemsViewModel
    {
      get { return (BindingList<SiCTilePresenterDeviceServiceItem>)GetValue(ServiceItemsViewModelProperty); }
      set { SetValue(ServiceItemsViewModelProperty, value); }
    }

    /// <summary>
    /// This is the merged output. It is registered without a callback, so setting it directly does
    /// not touch ServiceItems.
    /// </summary>
    public static readonly DependencyProperty ServiceItemsViewModelProperty =
      DependencyProperty.Register("ServiceItemsViewModel", propertyType: typeof(BindingList<SiCTilePresenterDeviceServiceItem>), ownerType: typeof(SiCTilePresenterDeviceServiceControl));

    #endregion

    #region [private] {event handler}
    // Eventhandler für ServicesProperty
    private static void ServiceItemsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCTilePresenterDeviceServiceControl ServiceControl = sender as SiCTilePresenterDeviceServiceControl;
      // A null new value is ignored, so clearing ServiceItems leaves the existing rows as they
      // are.
      if (ServiceControl != null && args.NewValue != null)
      {
        List<SiSConfigDeviceServiceItemInfo>  aNewSetServiceItems  = args.NewValue              as List<SiSConfigDeviceServiceItemInfo>;
        BindingList<SiCTilePresenterDeviceServiceItem> aDeviceServiceItemsViewModel = new BindingList<SiCTilePresenterDeviceServiceItem>();

        // An existing list is edited in place and assigned back at the end. A fresh list is only
        // created on the first update, so rows not mentioned in a later update survive.
        if (ServiceControl.ServiceItemsViewModel != null)
        {
          aDeviceServiceItemsViewModel = ServiceControl.ServiceItemsViewModel;
        }

        foreach (SiSConfigDeviceServiceItemInfo  ServiceItem in aNewSetServiceItems)
        {
          bool bIsChanged = false;
          // Löschen nicht in ViewModel eintragen
          if (ServiceItem.eMsgAction != SiEMessageAction.RecordRemoved)
          {
            // The loop does not stop at the first hit. If several rows share a service, each of
            // them is updated.
            foreach (SiCTilePresenterDeviceServiceItem DeviceServiceItem in aDeviceServiceItemsViewModel)
            {
              // Services are matched by their enum names, ignoring case.
              if (string.Compare(ServiceItem.m_eService.ToString(), DeviceServiceItem.Service.ToString(), true) == 0)
              {
                bIsChanged = true;

                // An empty description, or one that IsIgnore flags, keeps the row's current text.
                // This lets an update change only some fields.
                if (!string.IsNullOrEmpty(ServiceItem.m_sDescription) && !SiSStringTemplates.IsIgnore(ServiceItem.m_sDescription))
                {
                  DeviceServiceItem.Description = ServiceItem.m_sDescription;
                }

                if (!string.IsNullOrEmpty(ServiceItem.m_sDescriptionSpindle) && !SiSStringTemplates.IsIgnore(ServiceItem.m_sDescriptionSpindle))
                {
                  DeviceServiceItem.DescriptionSpindle = ServiceItem.m_sDescriptionSpindle;
                }

                // Each nullable flag works the same way: null means keep the row's current value.
                // For example, isSelected == null leaves the selection untouched.
                if (ServiceItem.m_tsToggle.HasValue)
                {
                  DeviceServiceItem.IsToggle = ServiceItem.m_tsToggle.Value;
                }

                if (ServiceItem.isSelected.HasValue)
                {
                  DeviceServiceItem.IsSelected = ServiceItem.isSelected.Value;
                }

                if (ServiceItem.isVisible.HasValue)
                {
                  DeviceServiceItem.IsVisible = ServiceItem.isVisible.Value;
                }

                if (ServiceItem.isEnabled.HasValue)
                {
                  DeviceServiceItem.IsEnabled = ServiceItem.isEnabled.Value;
                }

                // Unlike the other fields, ServiceType is always overwritten.
                DeviceServiceItem.ServiceType = ServiceItem.m_eServiceType;
              }
            }

            if (!bIsChanged)
            {
              // No row had this service, so a new one is added. Fields skipped below keep the item
              // defaults: empty strings, false, and Undefined.
              SiCTilePresenterDeviceServiceItem NewDeviceServiceItemViewModel = new SiCTilePresenterDeviceServiceItem();
              if (!string.IsNullOrEmpty(ServiceItem.m_sDescription) && !SiSStringTemplates.IsIgnore(ServiceItem.m_sDescription))
              {
                NewDeviceServiceItemViewModel.Description = ServiceItem.m_sDescription;
              }

              if (!string.IsNullOrEmpty(ServiceItem.m_sDescriptionSpindle) && !SiSStringTemplates.IsIgnore(ServiceItem.m_sDescriptionSpindle))
              {
                NewDeviceServiceItemViewModel.DescriptionSpindle = ServiceItem.m_sDescriptionSpindle;
              }

              if (ServiceItem.m_tsToggle.HasValue)
              {
                NewDeviceServiceItemViewModel.IsToggle = ServiceItem.m_tsToggle.Value;
              }

              if (ServiceItem.isSelected.HasValue)
              {
                NewDeviceServiceItemViewModel.IsSelected = ServiceItem.isSelected.Value;
              }

              if (ServiceItem.isVisible.HasValue)
              {
                NewDeviceServiceItemViewModel.IsVisible = ServiceItem.isVisible.Value;
              }

              if (ServiceItem.isEnabled.HasValue)
              {
                NewDeviceServiceItemViewModel.IsEnabled = ServiceItem.isEnabled.Value;
              }

              // Service is always set, so later updates and removals can find this row by name.
              NewDeviceServiceItemViewModel.Service     = ServiceItem.m_eService;
              NewDeviceServiceItemViewModel.ServiceType = ServiceItem.m_eServiceType;

              aDeviceServiceItemsViewModel.Add(NewDeviceServiceItemViewModel);
            }
          }
          // Eintrag löschen
          if (ServiceItem.eMsgAction == SiEMessageAction.RecordRemoved)
          {
            // ToList takes a snapshot because rows are removed from the list being walked. Every
            // matching row goes, and a removal for a service with no row changes nothing.
            foreach (SiCTilePresenterDeviceServiceItem DeviceServiceItem in aDeviceServiceItemsViewModel.ToList())
            {
              if (string.Compare(ServiceItem.m_eService.ToString(), DeviceServiceItem.Service.ToString(), true) == 0)
              {
                aDeviceServiceItemsViewModel.Remove(DeviceServiceItem);
              }
            }
          }
        }

        // When an existing list was reused, this assigns the same instance back. Added and removed
        // rows reach bindings through the list's own change notifications.
        ServiceControl.ServiceItemsViewModel = aDeviceServiceItemsViewModel;
      }
    }
    #endregion

    #region [public] {properties}
    /// <summary>
    /// ClickCommand für den ServiceButton
    /// </summary>
    [Browsable(true), Category("Evvovik"), Description("ClickCommand fuer ServiceButton")]
    public SiCRelayCommand ServiceButtonClickCommand
    {
      get;
      private set;
    }
    #endregion

    #region [public] {constructors}
    /// <summary>
    /// Constructor
    /// </summary>
    public SiCTilePresenterDeviceServiceControl()
    {
      // The command parameter is the clicked row and is passed straight on.
      ServiceButtonClickCommand = new SiCRelayCommand((object serviceItem) => OnButtonClick(serviceItem), null);
    }

    /// <summary>
    /// Converts a clicked row back into a service info carrying the service and its type. A
    /// parameter that is not a service row posts nothing.
    /// </summary>
    private void OnButtonClick(object serviceItem)
    {
      SiCTilePresenterDeviceServiceItem VMServiceItem = serviceItem as SiCTilePresenterDeviceServiceItem;
      SiSConfigDeviceServiceItemInfo    ServiceItem   = new SiSConfigDeviceServiceItemInfo();
      if (VMServiceItem != null)
      {
        ServiceItem.m_eService     = VMServiceItem.Service;
        ServiceItem.m_eServiceType = VMServiceItem.ServiceType;
        // Toggle state is only sent for toggle services. For other types this method does not set
        // m_tsToggle.
        if (VMServiceItem.ServiceType == SiEServiceType.Toggle)
        {
          ServiceItem.m_tsToggle   = VMServiceItem.IsToggle;
        }
        // A control with a SelectionListKey answers with that key in a level-2 message, with the
        // service list under m_DeviceServiceInfo.
        if (SelectionListKey != null)
        {
          SiSMessageWFASelectionListData SelectionListResponseData = new SiSMessageWFASelectionListData();
          SelectionListResponseData.selectionListKey                    = this.SelectionListKey;
          SelectionListResponseData.m_DeviceServiceInfo        = new SiSConfigDeviceServiceInfo();
          SelectionListResponseData.m_DeviceServiceInfo.m_aServiceListe = new List<SiSConfigDeviceServiceItemInfo>();
          SelectionListResponseData.m_DeviceServiceInfo.m_aServiceListe.Add(ServiceItem);

          new SiCAPIMessageWFASelectionListLevel2(SelectionListResponseData).Post();
        }
        else
        {
          // Without a key, the service goes out as a new-mill selection response aimed at the
          // Services target, with the list under aServiceItem.
          SiSNewMillSelectionListResponse SelectionListResponseData = new SiSNewMillSelectionListResponse();
          SelectionListResponseData.selectionListKey    = new SiCNewMillSelectionListKey(SiENewMillSelectionTarget.Services);
          SelectionListResponseData.aServiceItem        = new SiSConfigDeviceServiceInfo();
          SelectionListResponseData.aServiceItem.m_aServiceListe = new List<SiSConfigDeviceServiceItemInfo>();
          SelectionListResponseData.aServiceItem.m_aServiceListe.Add(ServiceItem);

          new SiCAPIMessageGUINewMillSelectionListResponseLevel3(SelectionListResponseData).Post();
        }
      }

    }
    #endregion
  }//end of SiCTilePresenterDeviceServiceControl

  /// <summary>
  /// One bindable row of the service tile. The change callback above fills it from service info
  /// entries, and OnButtonClick reads Service, ServiceType and IsToggle back out of it.
  /// </summary>
  public class SiCTilePresenterDeviceServiceItem : SiCSelectableItemNotifyObject
  {
    #region [public] {dependency properties}
    [Browsable(true), Category("Evvovik"), Description("MyDescription")]
    public string Description
    {
      get { return (string)GetValue(DescriptionProperty); }
      set { SetValue(DescriptionProperty, value); }
    }
    public static readonly DependencyProperty DescriptionProperty =
      DependencyProperty.Register("Description", typeof(string), typeof(SiCTilePresenterDeviceServiceItem),
                                  new FrameworkPropertyMetadata(string.Empty));

    [Browsable(true), Category("Evvovik"), Description("DescriptionSpindle")]
    public string DescriptionSpindle
    {
      get { return (string)GetValue(DescriptionSpindleProperty); }
      set { SetValue(DescriptionSpindleProperty, value); }
    }
    public static readonly DependencyProperty DescriptionSpindleProperty =
      DependencyProperty.Register("DescriptionSpindle", typeof(string), typeof(SiCTilePresenterDeviceServiceItem),
                                  new FrameworkPropertyMetadata(string.Empty));

    [Browsable(true), Category("Evvovik"), Description("MyDescription")]
    public bool IsToggle
    {
      get { return (bool)GetValue(IsToggleProperty); }
      set { SetValue(IsToggleProperty, value); }
    }
    public static readonly DependencyProperty IsToggleProperty =
      DependencyProperty.Register("IsToggle", typeof(bool), typeof(SiCTilePresenterDeviceServiceItem),
                                  new FrameworkPropertyMetadata(false));

    [Browsable(true), Category("Evvovik"), Description("Service")]
    public SiEConfigService Service
    {
      get { return (SiEConfigService)GetValue(ServiceProperty); }
      set { SetValue(ServiceProperty, value); }
    }
    /// <summary>
    /// Undefined is the default until the change callback copies the real service in.
    /// </summary>
    public static readonly DependencyProperty ServiceProperty =
      DependencyProperty.Register("Service", typeof(SiEConfigService), typeof(SiCTilePresenterDeviceServiceItem),
                                  new FrameworkPropertyMetadata(SiEConfigService.Undefined));

    [Browsable(true), Category("Evvovik"), Description("ServiceType")]
    public SiEServiceType ServiceType
    {
      get { return (SiEServiceType)GetValue(ServiceTypeProperty); }
      set { SetValue(ServiceTypeProperty, value); }
    }
    public static readonly DependencyProperty ServiceTypeProperty =
      DependencyProperty.Register("ServiceType", typeof(SiEServiceType), typeof(SiCTilePresenterDeviceServiceItem),
                                  new FrameworkPropertyMetadata(SiEServiceType.Undefined));
    #endregion
  }//end of SiCTilePresenterDeviceServiceItem
}
