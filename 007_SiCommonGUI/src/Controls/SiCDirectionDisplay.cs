/*
 * A WPF control that shows or hides itself according to Boolean set-value messages for the data
 * object chosen by its Direction property. The constructor creates a command queue, subscribes the
 * queue's ProcessCommand event and registers OnMessageArrived for
 * SiCAPIMessageGUICADSetValueLevel3 messages. Arriving messages are put on the queue, whose
 * handler then filters them by Direction and value type, sets Visibility and moves to a visual
 * state chosen from Direction. The static constructor makes the control use the default style
 * keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;

namespace SiCommonGUI.Controls
{
  /// <summary>
  /// A display control for direction display.
  /// </summary>
  public class SiCDirectionDisplay : Control
  {

    #region [Dependency Properties]

    /// <summary>
    /// Direction property to be displayed on control.
    /// </summary>
    public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register("Direction", typeof(EValueDataObject), typeof(SiCDirectionDisplay));

    /// <summary>
    /// Gets or sets the direction property.
    /// </summary>
    public EValueDataObject Direction
    {
      get { return (EValueDataObject)GetValue(DirectionProperty); }
      set { SetValue(DirectionProperty, value); }
    }

    #endregion

    /// <summary>
    /// Receives each message from OnMessageArrived and hands it back through ProcessCommand; it is
    /// created and wired in the constructor.
    /// </summary>
    private SiCCommandQueue<SiSSetValueMsgData> messageQueueController;


    static SiCDirectionDisplay()
    {
      // Makes WPF look up the theme style keyed by this type instead of the one for Control.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDirectionDisplay), new FrameworkPropertyMetadata(typeof(SiCDirectionDisplay)));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SiCDirectionDisplay" /> class.
    /// </summary>
    public SiCDirectionDisplay()
    {
      this.messageQueueController = new SiCCommandQueue<SiSSetValueMsgData>();
      this.messageQueueController.ProcessCommand += this.OnMessageQueueController_ProcessCommand;

      // Registration comes after the queue is created and wired, so OnMessageArrived always finds
      // a non-null queue with a subscribed handler.
      this.RegisterMessages();
    }

    protected void OnMessageQueueController_ProcessCommand(object sender, SiCHandledEventArgs<SiSSetValueMsgData> args)
    {
      var value = args.Data;

      // Messages for other data objects are ignored; for example, a message for eDO_HasLeft only
      // affects a display whose Direction is eDO_HasLeft.
      if (value.eDataObject.Equals(this.Direction))
      {
        // Only Boolean values are used; any other value type leaves visibility and visual state
        // unchanged.
        if (value.ValueData.uiDataTypes != (uint)SiEValueDataObjectType.eSTEVDOT_Boolean)
        {
          return;
        }

        // True shows the control, while false collapses it so it takes no layout space.
        this.Visibility = value.ValueData.bVal ? Visibility.Visible : Visibility.Collapsed;
        this.UpdateVisualStates(true);
      }
    }

    protected void UpdateVisualStates(bool useTransitions)
    {
      // Applies the template so that the visual states it defines exist before GoToState is
      // called.
      this.ApplyTemplate();

      string state = string.Empty;
      // Only eDO_HasRight ("ShowDistal") and eDO_HasLeft ("ShowMesial") map to a state; any other
      // Direction leaves state empty, so no transition is made.
      switch (this.Direction)
      {
        case EValueDataObject.eDO_HasRight: state = "ShowDistal";
          break;
        case EValueDataObject.eDO_HasLeft: state = "ShowMesial";
          break;
      }

      if (state != string.Empty)
      {
        VisualStateManager.GoToState(this, state, useTransitions);
      }
    }


    /// <summary>
    /// Registers the SiCAPI messages.
    /// </summary>
    private void RegisterMessages()
    {
      // Subscribes OnMessageArrived to the level-3 set-value message handler; the constructor
      // calls this once.
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICADSetValueLevel3)).Register(new SiCAPIMessageHandler<SiSSetValueMsgData>.MsgDelegate(this.OnMessageArrived));
    }

    private void UnregisterMessages()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICADSetValueLevel3)).Unregister(new SiCAPIMessageHandler<SiSSetValueMsgData>.MsgDelegate(this.OnMessageArrived));
    }

    /// <summary>
    /// Handles the message.
    /// </summary>
    /// <param name="data">The data.</param>
    protected void OnMessageArrived(SiSSetValueMsgData data)
    {
      // The message is not handled here; the queue later raises ProcessCommand, which runs
      // OnMessageQueueController_ProcessCommand.
      this.messageQueueController.Enqueue(data);
    }
  }
}
