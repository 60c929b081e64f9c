/*
 * Collects the header data for a stack: manufacturer, material, processing, machine type and
 * restoration type lists, text fields such as file name, order number and the people involved, a
 * preview image identifier and several selection flags. OnUpdate copies a SiSStackAdditionalInfo
 * record in under three policies: lists and UserInputValid are replaced by every record, strings
 * only when non-null and not flagged by IsIgnore(), and nullable flags only when they carry a
 * value. Each setter raises OnPropertyChanged with its own name only when the stored value
 * changes, and base.OnUpdate runs after all assignments.
 */
using System;
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCStackAdditionalInfoViewModel : _SiCStackAdditionalInfoViewModel
  {
    public SiCStackAdditionalInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCStackAdditionalInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSStackAdditionalInfo >
  {
    /// <summary>
    /// List properties compare by reference: handing back the same list instance after editing its
    /// items raises no notification, while a new instance holding the same items does.
    /// </summary>
    private System.Collections.Generic.List<SiSBlockCompanyInfo> _manufacturerList;
    public virtual System.Collections.Generic.List<SiSBlockCompanyInfo> ManufacturerList
    {
      get
      {
        return _manufacturerList;
      }
      set
      {
        if( _manufacturerList != value )
        {
          _manufacturerList = value;
		  OnPropertyChanged("ManufacturerList");
        }
      }
    }

    private System.Collections.Generic.List<SiSMaterial> _materialList;
    public virtual System.Collections.Generic.List<SiSMaterial> MaterialList
    {
      get
      {
        return _materialList;
      }
      set
      {
        if( _materialList != value )
        {
          _materialList = value;
		  OnPropertyChanged("MaterialList");
        }
      }
    }

    private System.Collections.Generic.List<SiSMaterialProcessing> _materialProcessingList;
    public virtual System.Collections.Generic.List<SiSMaterialProcessing> MaterialProcessingList
    {
      get
      {
        return _materialProcessingList;
      }
      set
      {
        if( _materialProcessingList != value )
        {
          _materialProcessingList = value;
		  OnPropertyChanged("MaterialProcessingList");
        }
      }
    }

    /// <summary>
    /// Text properties compare by string value, so a record repeating the current text raises
    /// nothing; the other string properties here behave the same way.
    /// </summary>
    private string _fileName;
    public virtual string FileName
    {
      get
      {
        return _fileName;
      }
      set
      {
        if( _fileName != value )
        {
          _fileName = value;
		  OnPropertyChanged("FileName");
        }
      }
    }

    private string _index;
    public virtual string Index
    {
      get
      {
        return _index;
      }
      set
      {
        if( _index != value )
        {
          _index = value;
		  OnPropertyChanged("Index");
        }
      }
    }

    private string _dentist;
    public virtual string Dentist
    {
      get
      {
        return _dentist;
      }
      set
      {
        if( _dentist != value )
        {
          _dentist = value;
		  OnPropertyChanged("Dentist");
        }
      }
    }

    private string _patient;
    public virtual string Patient
    {
      get
      {
        return _patient;
      }
      set
      {
        if( _patient != value )
        {
          _patient = value;
		  OnPropertyChanged("Patient");
        }
      }
    }

    /// <summary>
    /// Kept as plain text; this class does no parsing or format check on it.
    /// </summary>
    private string _date;
    public virtual string Date
    {
      get
      {
        return _date;
      }
      set
      {
        if( _date != value )
        {
          _date = value;
		  OnPropertyChanged("Date");
        }
      }
    }

    private string _orderNr;
    public virtual string OrderNr
    {
      get
      {
        return _orderNr;
      }
      set
      {
        if( _orderNr != value )
        {
          _orderNr = value;
		  OnPropertyChanged("OrderNr");
        }
      }
    }

    private string _technician;
    public virtual string Technician
    {
      get
      {
        return _technician;
      }
      set
      {
        if( _technician != value )
        {
          _technician = value;
		  OnPropertyChanged("Technician");
        }
      }
    }

    private System.Collections.Generic.List<SiSDeviceTypeItem> _machineTypeList;
    public virtual System.Collections.Generic.List<SiSDeviceTypeItem> MachineTypeList
    {
      get
      {
        return _machineTypeList;
      }
      set
      {
        if( _machineTypeList != value )
        {
          _machineTypeList = value;
		  OnPropertyChanged("MachineTypeList");
        }
      }
    }

    private System.Collections.Generic.List<SiSRestorationImportTypeItem> _restorationTypeList;
    public virtual System.Collections.Generic.List<SiSRestorationImportTypeItem> RestorationTypeList
    {
      get
      {
        return _restorationTypeList;
      }
      set
      {
        if( _restorationTypeList != value )
        {
          _restorationTypeList = value;
		  OnPropertyChanged("RestorationTypeList");
        }
      }
    }

    /// <summary>
    /// The only flag OnUpdate writes unconditionally: a record cannot leave it unchanged, and it
    /// takes whatever m_bUserInputValid holds.
    /// </summary>
    private bool _userInputValid;
    public virtual bool UserInputValid
    {
      get
      {
        return _userInputValid;
      }
      set
      {
        if( _userInputValid != value )
        {
          _userInputValid = value;
		  OnPropertyChanged("UserInputValid");
        }
      }
    }

    /// <summary>
    /// This flag and the two below change only through records whose nullable source has a value;
    /// otherwise they keep their previous state.
    /// </summary>
    private bool _machineTypeSelectionActive;
    public virtual bool MachineTypeSelectionActive
    {
      get
      {
        return _machineTypeSelectionActive;
      }
      set
      {
        if( _machineTypeSelectionActive != value )
        {
          _machineTypeSelectionActive = value;
		  OnPropertyChanged("MachineTypeSelectionActive");
        }
      }
    }

    private bool _restorationTypeSelectionActive;
    public virtual bool RestorationTypeSelectionActive
    {
      get
      {
        return _restorationTypeSelectionActive;
      }
      set
      {
        if( _restorationTypeSelectionActive != value )
        {
          _restorationTypeSelectionActive = value;
		  OnPropertyChanged("RestorationTypeSelectionActive");
        }
      }
    }

    private bool _materialSelectionSequenceActive;
    public virtual bool MaterialSelectionSequenceActive
    {
      get
      {
        return _materialSelectionSequenceActive;
      }
      set
      {
        if( _materialSelectionSequenceActive != value )
        {
          _materialSelectionSequenceActive = value;
		  OnPropertyChanged("MaterialSelectionSequenceActive");
        }
      }
    }

    /// <summary>
    /// Handled like the other strings in OnUpdate: kept when the incoming value is null or flagged
    /// by IsIgnore().
    /// </summary>
    private string _gUIDPreviewImage;
    public virtual string GUIDPreviewImage
    {
      get
      {
        return _gUIDPreviewImage;
      }
      set
      {
        if( _gUIDPreviewImage != value )
        {
          _gUIDPreviewImage = value;
		  OnPropertyChanged("GUIDPreviewImage");
        }
      }
    }


    /// <summary>
    /// Empty extension point; the concrete class calls it from its constructor body, after the base
    /// constructors have run.
    /// </summary>
    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// Copies one update record into the properties in the order they are declared, so each
    /// differing property raises its notification as it is assigned.
    /// </summary>
    protected override void OnUpdate(VelleVan.Consts.SiSStackAdditionalInfo updateInfo)
    {
      // The three lists are assigned without a null check, so a record with m_ManufacturerList
      // null clears the bound list.
      ManufacturerList = updateInfo.m_ManufacturerList;
      MaterialList = updateInfo.m_MaterialList;
      MaterialProcessingList = updateInfo.m_MaterialProcessingList;
      // Example: with m_sIndex null and m_sDentist set to a non-ignored string, Index keeps its
      // old value and only Dentist can change.
      if( updateInfo.m_sFileName != null && !updateInfo.m_sFileName.IsIgnore() )
      {
        FileName = updateInfo.m_sFileName;
      }
      if( updateInfo.m_sIndex != null && !updateInfo.m_sIndex.IsIgnore() )
      {
        Index = updateInfo.m_sIndex;
      }
      if( updateInfo.m_sDentist != null && !updateInfo.m_sDentist.IsIgnore() )
      {
        Dentist = updateInfo.m_sDentist;
      }
      if( updateInfo.m_sPatient != null && !updateInfo.m_sPatient.IsIgnore() )
      {
        Patient = updateInfo.m_sPatient;
      }
      if( updateInfo.m_sDate != null && !updateInfo.m_sDate.IsIgnore() )
      {
        Date = updateInfo.m_sDate;
      }
      if( updateInfo.m_sOrderNr != null && !updateInfo.m_sOrderNr.IsIgnore() )
      {
        OrderNr = updateInfo.m_sOrderNr;
      }
      if( updateInfo.m_sTechnician != null && !updateInfo.m_sTechnician.IsIgnore() )
      {
        Technician = updateInfo.m_sTechnician;
      }
      // These lists follow the same replace-every-time rule as the first three, null included.
      MachineTypeList = updateInfo.m_MachineTypeList;
      RestorationTypeList = updateInfo.m_RestorationTypeList;
      // Plain bool copied from each record, so a false in the record replaces a true.
      UserInputValid = updateInfo.m_bUserInputValid;
      // An empty nullable means no change; a value, true or false, is applied.
      if( updateInfo.m_bMachineTypeSelectionActive.HasValue )
      {
        MachineTypeSelectionActive = updateInfo.m_bMachineTypeSelectionActive.Value;
      }
      if( updateInfo.m_bRestorationTypeSelectionActive.HasValue )
      {
        RestorationTypeSelectionActive = updateInfo.m_bRestorationTypeSelectionActive.Value;
      }
      if( updateInfo.m_bMaterialSelectionSequenceActive.HasValue )
      {
        MaterialSelectionSequenceActive = updateInfo.m_bMaterialSelectionSequenceActive.Value;
      }
      if( updateInfo.m_sGUIDPreviewImage != null && !updateInfo.m_sGUIDPreviewImage.IsIgnore() )
      {
        GUIDPreviewImage = updateInfo.m_sGUIDPreviewImage;
      }
      // Runs after every property has been assigned, so any base handling comes after this class's
      // change notifications.
      base.OnUpdate( updateInfo );
    }

  }
}
