/*
 * Provides two equality comparers that treat blank and restoration view models as the same item
 * when their GUIDs match, for use in hashed collections and set operations. It also provides a
 * read-only wrapper that exposes fields of a CAM restoration record together with a
 * caller-supplied counter, without changing either.
 */
using System.Collections.Generic;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList.Drawing.BlankShape;

using SiManagedCAMServerWrapper;


namespace SiCommonGUI.Controls.SelectionList.Stack
  {
  public class SiCBlankViewModelGUIDComparer : IEqualityComparer<SiCCAMBlankInfoViewModel>
    {
    /// <summary>
    /// Items match on BlankGUID alone, whatever their other fields hold; GetHashCode hashes the
    /// same GUID, so equal items always produce equal hash codes.
    /// </summary>
    bool IEqualityComparer<SiCCAMBlankInfoViewModel>.Equals(SiCCAMBlankInfoViewModel x, SiCCAMBlankInfoViewModel y)
        => x.BlankGUID == y.BlankGUID;

    int IEqualityComparer<SiCCAMBlankInfoViewModel>.GetHashCode(SiCCAMBlankInfoViewModel obj)
      {
      // A null item hashes to 0 instead of throwing.
      if (obj == null)
        return 0;
      return obj.BlankGUID.GetHashCode();
      }
    }

  public class SiCRestorationViewModelGUIDComparer : IEqualityComparer<SiCCAMRestorationInfoViewModel>
    {
    /// <summary>
    /// Same scheme as the blank comparer, keyed on the restoration GUID.
    /// </summary>
    bool IEqualityComparer<SiCCAMRestorationInfoViewModel>.Equals(SiCCAMRestorationInfoViewModel x, SiCCAMRestorationInfoViewModel y)
        => x.GUID == y.GUID;

    int IEqualityComparer<SiCCAMRestorationInfoViewModel>.GetHashCode(SiCCAMRestorationInfoViewModel obj)
      {
      if (obj == null)
        return 0;
      return obj.GUID.GetHashCode();
      }
    }

  public class SiCPlacedItemViewModel
    {
    private SManagedCamRestorationInfo _restorationInfo;
    private uint _counter;

    /// <summary>
    /// Stores the record and the counter; every property below reads from the stored record when
    /// accessed.
    /// </summary>
    public SiCPlacedItemViewModel(SManagedCamRestorationInfo restorationInfo, uint counter)
      {
      this._restorationInfo = restorationInfo;
      this._counter = counter;
      }
    public string Dentist
      {
      get { return _restorationInfo.m_sDentistFullName; }
      }
    public string Patient
      {
      get { return _restorationInfo.m_sPatientFullName; }
      }
    public EStackRestorationType StackRestorationType
      {
      // The record holds this type as an integer, and the cast does not check its range.
      get { return (EStackRestorationType)_restorationInfo.m_iStackRestorationTypeEnum; }
      }
    public SiCAMManagedStructures.SiEDeviceGroupType DeviceType
      {
      get { return _restorationInfo.m_eDeviceType; }
      }
    public float HeightOptimized
      {
      get { return _restorationInfo.m_fSizeZHeightOptimized; }
      }
    public uint MaterialClassGroupMPColorRGB
      {
      get { return _restorationInfo.m_uiMaterialClassGroupMPColorRGB; }
      }
    public string MaterialName
      {
      get { return _restorationInfo.m_sMaterialName; }
      }
    public bool IsPrintingMaterial
      {
      get { return _restorationInfo.m_bIsPrintingMaterial; }
      }
    public bool IsUndefined
      {
      get { return _restorationInfo.m_bIsUndefined; }
      }
    public bool IsValid
      {
      get { return _restorationInfo.m_bIsValid; }
      }
    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    public uint Counter
      {
      get { return _counter; }
      }
    }
  }
