/*
 * A single WPF control instance holds the action item list model and its preview model. It also
 * owns the routed commands for the list and tracks to-do and archived counts. The private
 * constructor creates both models and binds each command, class-wide, to a handler pair on the
 * list model. It then subscribes to list-menu messages, which pass through a command queue before
 * the counts are written. SetListVisibility adds the instance to the configuration layer manager's
 * items or removes it, matching the list model's IsVisible. Counts are stored as string dependency
 * properties and parsed back to int when read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Dialogs;
using FenraNo;
using FenraNo.Base;
using SiCommonResources.Resources;
using SiCommonGUI.Helpers;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

namespace SiCommonGUI.Controls.SelectionList
{
    public partial class SiCActionItems : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor sets this model, and the command bindings capture its handlers at that
        /// moment. A model assigned later does not receive those commands.
        /// </summary>
        public SiCActionItemsModel ActionItemsModel
        {
            get { return (SiCActionItemsModel)GetValue(actionItemsModelProperty); }
            set { SetValue(actionItemsModelProperty, value); }
        }

        public static readonly DependencyProperty actionItemsModelProperty =
            DependencyProperty.Register("ActionItemsModel", typeof(SiCActionItemsModel), typeof(SiCActionItems));

        /// <summary>
        /// The constructor sets this to a new preview model.
        /// </summary>
        public SiCActionItemPreviewModel ActionItemPreviewModel
        {
            get { return (SiCActionItemPreviewModel)GetValue(actionItemPreviewModelProperty); }
            set { SetValue(actionItemPreviewModelProperty, value); }
        }

        public static readonly DependencyProperty actionItemPreviewModelProperty =
            DependencyProperty.Register("ActionItemPreviewModel", typeof(SiCActionItemPreviewModel), typeof(SiCActionItems));

        /// <summary>
        /// Stored as a string and parsed on read. An unset or non-numeric value gives 0: "12" reads
        /// as 12, "abc" reads as 0.
        /// </summary>
        public int ArchiveCount
        {
            get { int count; return int.TryParse(GetValue(_archiveCountProperty) as string, out count) ? count : 0; }
            set { SetValue(_archiveCountProperty, value.ToString()); }
        }

        /// <summary>
        /// Parsed the same way as ArchiveCount; an unset or unparsable value reads as 0.
        /// </summary>
        public int ToDoCount
        {
            get { int count; return int.TryParse(GetValue(_todoCountProperty) as string, out count) ? count : 0; }
            set { SetValue(_todoCountProperty, value.ToString()); }
        }

        // archive count
        private static readonly DependencyProperty _archiveCountProperty =
            DependencyProperty.Register("ArchiveCount", typeof(string), typeof(SiCActionItems));

        // todo count
        private static readonly DependencyProperty _todoCountProperty =
            DependencyProperty.Register("ToDoCount", typeof(string), typeof(SiCActionItems));

        /// <summary>
        /// Each command is a field of the control, with the list model type given as owner. The
        /// single instance supplies the commands bound in the constructor.
        /// </summary>
        private readonly RoutedUICommand _actionItemsSelectionCommand = new RoutedUICommand("Selection of an ActionItem", "ActionItemsSelectionCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsSelectionCommand
        {
            get { return _actionItemsSelectionCommand; }
        }

        private readonly RoutedUICommand _actionItemsPreviewOpenCommand = new RoutedUICommand("Open Case Preview", "ActionItemsPreviewOpenCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsPreviewOpenCommand
        {
            get { return _actionItemsPreviewOpenCommand; }
        }

        private readonly RoutedUICommand _actionItemsPreviewCloseCommand = new RoutedUICommand("Close Case Preview", "ActionItemsPreviewCloseCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsPreviewCloseCommand
        {
            get { return _actionItemsPreviewCloseCommand; }
        }

        private readonly RoutedUICommand _actionItemsCaseOpenCommand = new RoutedUICommand("Edit a Case", "ActionItemsCaseOpenCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsCaseOpenCommand
        {
            get { return _actionItemsCaseOpenCommand; }
        }

        private readonly RoutedUICommand _actionItemsMoveUpCommand = new RoutedUICommand("Move up in list", "ActionItemsMoveUpCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsMoveUpCommand
        {
            get { return _actionItemsMoveUpCommand; }
        }

        private readonly RoutedUICommand _actionItemsMoveDownCommand = new RoutedUICommand("Move down in list", "ActionItemsMoveDownCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsMoveDownCommand
        {
            get { return _actionItemsMoveDownCommand; }
        }

        private readonly RoutedUICommand _actionItemsCaseSearchCommand = new RoutedUICommand("Search a case", "ActionItemsCaseSearchCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsCaseSearchCommand
        {
            get { return _actionItemsCaseSearchCommand; }
        }

        private readonly RoutedUICommand _actionItemsCaseDeleteCommand = new RoutedUICommand("Delete a Case", "ActionItemsCaseDeleteCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsCaseDeleteCommand
        {
            get { return _actionItemsCaseDeleteCommand; }
        }

        private readonly RoutedUICommand _actionItemsCaseUnlockCommand = new RoutedUICommand("Unlock a Case", "ActionItemsCaseUnlockCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsCaseUnlockCommand
        {
            get { return _actionItemsCaseUnlockCommand; }
        }

        private readonly RoutedUICommand _actionItemsDoubleClickCommand = new RoutedUICommand("Double click and open a Case", "ActionItemsDoubleClickCommand", typeof(SiCActionItemsModel));
        public RoutedUICommand ActionItemsDoubleClickCommand
        {
            get { return _actionItemsDoubleClickCommand; }
        }
        private SiCCommandQueue<SiSMessageGUIListMenuData> _messageQueueActionItemsMenu;
        private static SiCActionItems instance;

        private SiCActionItems()
        {
            SetCurrentValue(actionItemsModelProperty, new SiCActionItemsModel());
            SetCurrentValue(actionItemPreviewModelProperty, new SiCActionItemPreviewModel());

            // Class command bindings apply to every instance of the given type across the
            // application. Commands bound to Button resolve only when raised from a button, and
            // the others resolve from any Control.
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(ActionItemsSelectionCommand,
                ActionItemsModel.DoActionItemsSelectionCommand, ActionItemsModel.CanDoActionItemsSelectionCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ActionItemsCaseOpenCommand,
                ActionItemsModel.DoActionItemsCaseOpenCommand, ActionItemsModel.CanDoActionItemsCaseOpenCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ActionItemsPreviewOpenCommand,
                ActionItemsModel.DoActionItemsPreviewOpenCommand, ActionItemsModel.CanDoActionItemsPreviewOpenCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ActionItemsPreviewCloseCommand,
                ActionItemsModel.DoActionItemsPreviewCloseCommand, ActionItemsModel.CanDoActionItemsPreviewCloseCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ActionItemsMoveUpCommand,
                ActionItemsModel.DoActionItemsMoveUpCommand, ActionItemsModel.CanDoActionItemsMoveUpCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ActionItemsMoveDownCommand,
                ActionItemsModel.DoActionItemsMoveDownCommand, ActionItemsModel.CanDoActionItemsMoveDownCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ActionItemsCaseSearchCommand,
                ActionItemsModel.DoActionItemsCaseSearchCommand, ActionItemsModel.CanDoActionItemsCaseSearchCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ActionItemsCaseDeleteCommand,
                ActionItemsModel.DoActionItemsCaseDeleteCommand, ActionItemsModel.CanDoActionItemsCaseDeleteCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ActionItemsCaseUnlockCommand,
                ActionItemsModel.DoActionItemsCaseUnlockCommand, ActionItemsModel.CanDoActionItemsCaseUnlockCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ActionItemsDoubleClickCommand,
                ActionItemsModel.DoActionItemsDoubleClickCommand, ActionItemsModel.CanDoActionItemsDoubleClickCommand));

            // Menu messages are queued by SiCActionItemsMenu_MessageArrived and handed to
            // messageQueueActionItemsMenu_ProcessCommand through this event.
            _messageQueueActionItemsMenu = new SiCCommandQueue<SiSMessageGUIListMenuData>();
            _messageQueueActionItemsMenu.ProcessCommand += messageQueueActionItemsMenu_ProcessCommand;

            // Registered last, so the queue and its handler exist before any message can arrive.
            RegisterMessages();
        }

        /// <summary>
        /// Keeps the control's presence in the configuration layer manager in step with the list
        /// model's visibility.
        /// </summary>
        public void SetListVisibility()
        {
            if (!ActionItemsModel.IsVisible)
            {
                // The Contains checks prevent a duplicate add or a remove of a missing entry.
                if (SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(Instance);
                }
            }
            else
            {
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(Instance);
                }
            }
        }

        /// <summary>
        /// Created on first access. The constructor is private, so this property is the only way to
        /// obtain the control.
        /// </summary>
        public static SiCActionItems Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SiCActionItems();
                }

                return instance;
            }
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style defined for SiCActionItems
        /// is applied.
        /// </summary>
        static SiCActionItems()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCActionItems), new FrameworkPropertyMetadata(typeof(SiCActionItems)));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no listener is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only enqueues the message; processing happens when the queue raises ProcessCommand.
        /// </summary>
        private void SiCActionItemsMenu_MessageArrived(SiSMessageGUIListMenuData data)
        {
            _messageQueueActionItemsMenu.Enqueue(data);
        }

        /// <summary>
        /// The cast picks the typed delegate that the handler for this list-menu message type
        /// expects.
        /// </summary>
        private void RegisterMessages()
        {
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(VelleVan.SiCAPIMessageGUIListMenuLevel2)).Register(
                (VelleVan.SiCAPIMessageHandler<SiSMessageGUIListMenuData>.MsgDelegate)SiCActionItemsMenu_MessageArrived);
        }

        /// <summary>
        /// A null argument throws; null data or items are ignored. Items are handled only for the
        /// to-do and archived count functions, and only for add or update actions. Data must be
        /// non-null and not an ignore template; all other items are skipped.
        /// </summary>
        private void messageQueueActionItemsMenu_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIListMenuData> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("Data");
            }

            if (e.Data != null && e.Data.items != null)
            {
                foreach (SiSListMenuItem item in e.Data.items)
                {
                    if (item.eMenuItemFunction == SiEListMenuItemFunction.E_LIST_MENUITEM_ACTIONITEMS_COUNT_TODO)
                    {
                        if (item.eMsgAction == SiEMessageAction.E_ADD || item.eMsgAction == SiEMessageAction.E_UPDATE)
                        {
                            if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                            {
                                // The raw string is stored unparsed. SetCurrentValue changes the
                                // value without replacing any binding on the property.
                                SetCurrentValue(_todoCountProperty, item.sData);
                            }
                        }
                    }
                    else if (item.eMenuItemFunction == SiEListMenuItemFunction.E_LIST_MENUITEM_ACTIONITEMS_COUNT_ARCHIVED)
                    {
                        if (item.eMsgAction == SiEMessageAction.E_ADD || item.eMsgAction == SiEMessageAction.E_UPDATE)
                        {
                            if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                            {
                                // A non-numeric string written here still reads back as 0 through
                                // ArchiveCount.
                                SetCurrentValue(_archiveCountProperty, item.sData);
                            }
                        }
                    }
                }
            }
        }
    }
}
