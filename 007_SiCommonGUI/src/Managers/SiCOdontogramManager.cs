/*
 * Holds the single, application-wide odontogram type as a WPF dependency property and helps
 * classify two-digit international tooth numbers, whose tens digit is the quadrant and units digit
 * the position. Set-value messages from MessageDelegatesHandler are put on a command queue, and
 * its process handler changes Odontogram only for the system odontogram-type entry. Each change of
 * the property tells every SiIOdontogramConsumer in the main window's visual tree and sets the
 * tooth selector controller's form type, so the two stay in step. The static helpers keep no state
 * and can be called without the instance.
 */
using System;
using System.Linq;
using System.Windows;

using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls.ToothSelector;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.MessageHandler;
using SiCommonGUI.Controls.SelectionList.ToothSelector;

namespace SiCommonGUI.Managers;

public class SiCOdontogramManager : DependencyObject
{
  public SiEOdontogramType Odontogram
  {
    get { return (SiEOdontogramType)GetValue(OdontogramProperty); }
    set { SetValue(OdontogramProperty, value); }
  }

  /// <summary>
  /// The default is ADA, so the change callback does not run until a different type arrives, and
  /// WPF does not run it when the same value is set again.
  /// </summary>
  public static readonly DependencyProperty OdontogramProperty =
    DependencyProperty.Register(
      "Odontogram", typeof(SiEOdontogramType), typeof(SiCOdontogramManager),
      new FrameworkPropertyMetadata(SiEOdontogramType.eODONTOGRAMTYPE_ADA, OdontogramPropertyChanged));

  private SiCCommandQueue<SiSSetValueMsgData> messageQueueMsgData;

  private static void OdontogramPropertyChanged(DependencyObject sender,
    DependencyPropertyChangedEventArgs args)
  {
    if (sender is SiCOdontogramManager odontogramManager)
    {

      // inform all SiIOdontogramConsumers about Change
      odontogramManager.NotifyOdontogramConsumer();
      odontogramManager.UpdateToothSelectorOdontogram();
    }
  }

  /// <summary>
  /// Created lazily by InitInstance and then never replaced, so the queue and the message
  /// subscription made in the constructor exist once.
  /// </summary>
  private static SiCOdontogramManager instance;

  public static SiCOdontogramManager Instance
  {
    get
    {
      InitInstance();
      return instance;
    }
  }

  internal static void InitInstance()
  {
    if (instance == null)
    {
      instance = new SiCOdontogramManager();
    }
  }

  private SiCOdontogramManager()
  {
    this.messageQueueMsgData = new SiCCommandQueue<SiSSetValueMsgData>();
    this.messageQueueMsgData.ProcessCommand += this.OnMessageQueue_ProcessCommand;
    // Subscribing here means messages reach the queue as soon as Instance is first read; data sent
    // before that is not seen.
    MessageDelegatesHandler.InterfaceSetValueMsgData += MessageDelegatesHandler_InterfaceSetValueMsgData;
  }

  private void MessageDelegatesHandler_InterfaceSetValueMsgData(
    object sender, SetValueMsgDataEventArgs e)
  {
    this.OnMessageArrived(e.Data);
  }

  public void OnMessageArrived(SiSSetValueMsgData data)
  {
    this.messageQueueMsgData.Enqueue(data);
  }

  protected void OnMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSSetValueMsgData> args)
  {
    // enum OdontogramType has been transmitted
    if (args.Data.eDataObject == EValueDataObject.eDATAOBJECT_SYSTEM &&
        args.Data.ValueData.uiDataTypes == (uint)ESystemDataType.eSYSTEMDATATYPE_ODONTOGRAM_TYPE)
    {
      // The integer payload is cast straight to the enum, with no range check.
      this.Odontogram = (SiEOdontogramType)args.Data.ValueData.iVal;
    }
  }

  /// <summary>
  /// Converts an international number to the American scheme only when that odontogram is active;
  /// for ADA and any other type the number is returned as is.
  /// </summary>
  public uint GetToothNoForActualOdontogram(uint toothInternational)
  {
    if (Odontogram == SiEOdontogramType.eODONTOGRAMTYPE_AMERICAN)
      return (uint)SiCAPIOdontogramm.InternationalToAmerican((int)toothInternational);
    else
      return toothInternational;
  }

  /// <summary>
  /// Informs all registered SiCOdontogram consumers in the visual tree
  /// about an odontogram change.
  /// </summary>
  public void NotifyOdontogramConsumer()
  {
    // Without a main window there is no tree to search, and consumers are not told.
    if (Application.Current?.MainWindow != null)
    {
      var odontogramConsumers = SiCVisualTreeTools
        .FindChildren(Application.Current.MainWindow, typeof(SiIOdontogramConsumer)).Cast<SiIOdontogramConsumer>();
      foreach (SiIOdontogramConsumer odontogramConsumer in odontogramConsumers)
      {
        odontogramConsumer.OdontogramChanged(this.Odontogram);
      }
    }
  }

  public void UpdateToothSelectorOdontogram()
  {
    SiCToothSelectorController.ToothFormType = this.Odontogram;
  }

  /// <summary>
  /// Uses only the units digit, so the quadrant does not matter: 36 gives 6, a Molar, and 13 gives
  /// 3, a Canine. A units digit of 0 or 9 throws, and None is never returned.
  /// </summary>
  static public SiEToothType GetToothType(uint toothInternational)
  {
    SiEToothType toothType;

    switch (toothInternational % 10)
    {
      case 1:
      case 2: toothType = SiEToothType.Incisor; break;
      case 3: toothType = SiEToothType.Canine; break;
      case 4:
      case 5: toothType = SiEToothType.Premolar; break;
      case 6:
      case 7:
      case 8: toothType = SiEToothType.Molar; break;
      default: throw new NotSupportedException("Diese Zahnnummer gibt es nicht");
    }

    return toothType;
  }

  /// <summary>
  /// Only compares ranges and does not check the number: 25 gives Upper, 41 gives Lower, and any
  /// value up to 10 gives None.
  /// </summary>
  static public SiEJawType GetJawType(uint toothInternational)
  {
    var jawType = SiEJawType.None;

    if (toothInternational > 30)
    {
      jawType = SiEJawType.Lower;
    }
    else if (toothInternational > 10)
    {
      jawType = SiEJawType.Upper;
    }

    return jawType;
  }

  /// <summary>
  /// Integer division and modulo limit the quadrant to 1 to 4 and the position to 1 to 8: 48 is
  /// true, 19 is false because 9 &gt; 8, and 50 is false. Negative input fails because its quotient
  /// is below 1.
  /// </summary>
  public static bool IsTooth(int toothnumber)
  {
    return ((toothnumber / 10 <= 4) && (toothnumber / 10 >= 1)) && ((toothnumber % 10 <= 8) && (toothnumber % 10 >= 1));
  }
  public enum SiEToothType
  {
    None = 0,
    Incisor,
    Canine,
    Premolar,
    Molar
  }

  public enum SiEJawType
  {
    None,
    Upper,
    Lower
  }
}
