/*
 * Edits three day-count archive rules (move to archive, delete blanks, delete items), a
 * milled-to-archive switch and an archive folder, and reports changes as one configuration message
 * through the selection list manager. An incoming day count in one of the three int Value
 * properties is split by GetTimeUnit into a unit and a number shown as text, and that rule is
 * switched on. When a text, unit or switch changes, the handlers compare the result with the
 * stored count and call SendMessage, which rebuilds the whole configuration through
 * GenerateMessageData. Handlers set each other's properties with SetCurrentValue, so call order
 * decides which callbacks fire and what they compare.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using System.Windows.Input;
using System.Windows.Forms;
using VelleVan.Consts;
using TextBox = System.Windows.Controls.TextBox;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// SelectionListKey, used in SendMessage, is not declared here and comes from the base type.
    /// </summary>
    internal class SiCTilePresenterConfigArchiveControl : SiCTilePresenterItemControl
    {
        #region create Timeunit enum

        /// <summary>
        /// Each member's value is its length in days, so a rule's day count is the entered number
        /// times the unit; for example 3 Weeks is 21 days and 2 Months is 60.
        /// </summary>
        public enum TimeUnit
        {
            Days = 1, Weeks = 7, Months = 30, Years = 365
        }

        #endregion

        #region member variable/data

        /// <summary>
        /// The TimeUnit members, filled once in the constructor and exposed read-only through
        /// UnitCollection.
        /// </summary>
        private readonly IEnumerable<TimeUnit> _unitCollection;

        /// <summary>
        /// Bound to DoOpenFileDialogCommand when the control loads; only the "BrowseButton"
        /// parameter makes it open the folder dialog.
        /// </summary>
        private readonly RoutedUICommand _openFileDialogCommand =
            new RoutedUICommand("OpenDialog", "OpenFileDialogCommand", typeof(SiCTilePresenterConfigArchiveControl));

        /// <summary>
        /// Archive folder shown in the control; GenerateMessageData copies it into the message when
        /// it is not null.
        /// </summary>
        public static readonly DependencyProperty PathTextProperty = DependencyProperty.Register(
            "PathText", typeof(string), typeof(SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Rule threshold in days; the default -1 means no threshold, and a change runs
        /// MoveToArchiveValuePropertyChanged, which derives the unit, input text and switch from
        /// it.
        /// </summary>
        public static readonly DependencyProperty MoveToArchiveValueProperty = DependencyProperty.Register(
            "MoveToArchiveValue", typeof(int), typeof(SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(-1, MoveToArchiveValuePropertyChanged));

        /// <summary>
        /// Same scheme as MoveToArchiveValue for the delete-blank rule.
        /// </summary>
        public static readonly DependencyProperty DeleteBlankValueProperty = DependencyProperty.Register(
            "DeleteBlankValue", typeof(int), typeof(SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(-1, DeleteBlankValuePropertyChanged));

        /// <summary>
        /// Same scheme again for the delete-item rule.
        /// </summary>
        public static readonly DependencyProperty DeleteItemValueProperty = DependencyProperty.Register(
            "DeleteItemValue", typeof (int), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(-1, DeleteItemValuePropertyChanged));

        /// <summary>
        /// Incoming milled-to-archive setting; its handler copies it into
        /// IsMoveMilledToArchiveActive, which is the value placed in the message.
        /// </summary>
        public static readonly DependencyProperty MoveMilledToArchiveValueProperty = DependencyProperty.Register(
            "MoveMilledToArchiveValue", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false, MoveMilledToArchiveValuePropertyChanged));

        /// <summary>
        /// Switch for the move-to-archive rule; like IsDeleteItemsActive and IsDeleteBlanksActive
        /// below, a change sends a message and sets the rule's mandatory flag to the new value.
        /// </summary>
        public static readonly DependencyProperty IsMoveToArchiveActiveProperty = DependencyProperty.Register(
            "IsMoveToArchiveActive", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false, IsMoveToArchiveActivePropertyChanged));

        /// <summary>
        /// A change of this switch sends a message only when it differs from
        /// MoveMilledToArchiveValue.
        /// </summary>
        public static readonly DependencyProperty IsMoveMilledToArchiveActiveProperty = DependencyProperty.Register(
            "IsMoveMilledToArchiveActive", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false, IsMoveMilledToArchiveActivePropertyChanged));

        public static readonly DependencyProperty IsDeleteItemsActiveProperty = DependencyProperty.Register(
            "IsDeleteItemsActive", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false, IsDeleteItemsActivePropertyChanged));

        public static readonly DependencyProperty IsDeleteBlanksActiveProperty = DependencyProperty.Register(
            "IsDeleteBlanksActive", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false, IsDeleteBlanksActivePropertyChanged));

        /// <summary>
        /// Unit chosen for each rule, defaulting to Days; a change sends a message only when it
        /// differs from the unit GetTimeUnit derives from the stored day count.
        /// </summary>
        public static readonly DependencyProperty SelectedMoveToArchUnitProperty = DependencyProperty.Register(
            "SelectedMoveToArchUnit", typeof (TimeUnit), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(TimeUnit.Days, SelectedMoveToArchUnitPropertyChanged));

        public static readonly DependencyProperty SelectedDeleteBlankUnitProperty = DependencyProperty.Register(
            "SelectedDeleteBlankUnit", typeof (TimeUnit), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(TimeUnit.Days, SelectedDeleteBlankUnitPropertyChanged));

        public static readonly DependencyProperty SelectedDeleteItemUnitProperty = DependencyProperty.Register(
            "SelectedDeleteItemUnit", typeof (TimeUnit), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(TimeUnit.Days, SelectedDeleteItemUnitPropertyChanged));

        /// <summary>
        /// Number typed for each rule, counted in the selected TimeUnit; the empty default parses
        /// to -1.
        /// </summary>
        public static readonly DependencyProperty MoveToArchInputTextProperty = DependencyProperty.Register(
            "MoveToArchInputText", typeof (string), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata("", MoveToArchInputTextPropertyChanged));

        public static readonly DependencyProperty DeleteBlankInputTextProperty = DependencyProperty.Register(
            "DeleteBlankInputText", typeof (string), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata("", DeleteBlankInputTextPropertyChanged));

        public static readonly DependencyProperty DeleteItemInputTextProperty = DependencyProperty.Register(
            "DeleteItemInputText", typeof (string), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata("", DeleteItemInputTextPropertyChanged));

        /// <summary>
        /// Flags raised while a rule is switched on but its entry is below 1 or not a number; they
        /// have no callbacks and the handlers in this class keep them up to date.
        /// </summary>
        public static readonly DependencyProperty IsMoveToArchiveMandatoryProperty = DependencyProperty.Register(
            "IsMoveToArchiveMandatory", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsDeleteJobMandatoryProperty = DependencyProperty.Register(
            "IsDeleteJobMandatory", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsDeleteBlankMandatoryProperty = DependencyProperty.Register(
            "IsDeleteBlankMandatory", typeof (bool), typeof (SiCTilePresenterConfigArchiveControl),
            new FrameworkPropertyMetadata(false));

        #endregion

        #region Constructors

        /// <summary>
        /// Registers load and unload handlers for the folder command binding.
        /// </summary>
        public SiCTilePresenterConfigArchiveControl()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            // Enum.GetValues returns a TimeUnit array, so the cast gives all four members in
            // ascending value order, Days first.
            _unitCollection =
                Enum.GetValues(typeof (TimeUnit)) as IEnumerable<TimeUnit>;
        }

        #endregion

        #region Properties

        #region enumerations collection

        public IEnumerable<TimeUnit> UnitCollection
        {
            get
            {
                return _unitCollection;
            }
        }

        #endregion

        #region Dependency value - path text

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public string PathText
        {
            get
            {
                return (string)GetValue(PathTextProperty);
            }
            set
            {
                SetValue(PathTextProperty, value);
            }
        }

        #endregion

        #region Dependency value - move to archive

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("definiert ab welcher schwelle ein element ins archiv verlagert werden soll")]
        public int MoveToArchiveValue
        {
            get
            {
                return (int)GetValue(MoveToArchiveValueProperty);
            }
            set
            {
                SetValue(MoveToArchiveValueProperty, value);
            }
        }

        /// <summary>
        /// Splits an incoming day count into unit and number and switches the rule on. For 14 days
        /// GetTimeUnit picks Weeks, so the text becomes "2", the rule becomes active and the
        /// mandatory flag ends false; for 0 it picks Years, the text is "0" and the flag ends true.
        /// </summary>
        private static void MoveToArchiveValuePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                int archiveValue = (int)args.NewValue;
                if (archiveValue > -1)
                {
                    TimeUnit currentUnit = archiveControl.GetTimeUnit(archiveValue);

                    // The unit is set before the text so that MoveToArchInputTextPropertyChanged
                    // multiplies by the new unit, finds 2 * 7 equal to 14 and sends nothing.
                    // Setting the switch after both means a message sent by its callback already
                    // carries the new unit and text.
                    archiveControl.SetCurrentValue(SelectedMoveToArchUnitProperty, currentUnit);
                    archiveControl.SetCurrentValue(MoveToArchInputTextProperty, (archiveValue / (int)currentUnit).ToString());
                    archiveControl.SetCurrentValue(IsMoveToArchiveActiveProperty, true);
                    // Runs after the switch's callback, which set this flag to true, so the final
                    // value is true only for a day count of 0.
                    archiveControl.SetCurrentValue(IsMoveToArchiveMandatoryProperty, archiveValue < 1);
                }
                else
                {
                    // A negative count only clears the text; unit and switch keep their previous
                    // values, and the text handler then marks the rule mandatory if it is still
                    // active.
                    archiveControl.SetCurrentValue(MoveToArchInputTextProperty , "");
                }
            }
        }

        #endregion

        #region Dependency Value - delete blank value

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("definiert ab welcher schwelle ein element ins archiv verlagert werden soll")]
        public int DeleteBlankValue
        {
            get
            {
                return (int)GetValue(DeleteBlankValueProperty);
            }
            set
            {
                SetValue(DeleteBlankValueProperty, value);
            }
        }

        /// <summary>
        /// Same splitting and call order as MoveToArchiveValuePropertyChanged, applied to the
        /// delete-blank unit, text, switch and mandatory flag.
        /// </summary>
        private static void DeleteBlankValuePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                int blankValue = (int) args.NewValue;
                if (blankValue > -1)
                {
                    TimeUnit currentUnit = archiveControl.GetTimeUnit(blankValue);

                    archiveControl.SetCurrentValue(SelectedDeleteBlankUnitProperty, currentUnit);
                    archiveControl.SetCurrentValue(DeleteBlankInputTextProperty, (blankValue / (int)currentUnit).ToString());
                    archiveControl.SetCurrentValue(IsDeleteBlanksActiveProperty, true);
                    archiveControl.SetCurrentValue(IsDeleteBlankMandatoryProperty, blankValue < 1);
                }
                else
                {
                    archiveControl.SetCurrentValue(DeleteBlankInputTextProperty ,"");
                }
            }
        }

        #endregion

        #region dependency value for delete item 

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("definiert ab welcher schwelle ein element ins archiv verlagert werden soll")]
        public int DeleteItemValue
        {
            get
            {
                return (int)GetValue(DeleteItemValueProperty);
            }
            set
            {
                SetValue(DeleteItemValueProperty, value);
            }
        }

        /// <summary>
        /// Same splitting again for the delete-item rule, whose mandatory flag is
        /// IsDeleteJobMandatory.
        /// </summary>
        private static void DeleteItemValuePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                int jobValue = (int)args.NewValue;
                if (jobValue > -1)
                {
                    TimeUnit currentUnit = archiveControl.GetTimeUnit(jobValue);

                    archiveControl.SetCurrentValue(SelectedDeleteItemUnitProperty, currentUnit);
                    archiveControl.SetCurrentValue(DeleteItemInputTextProperty, (jobValue / (int)currentUnit).ToString());
                    archiveControl.SetCurrentValue(IsDeleteItemsActiveProperty, true);
                    archiveControl.SetCurrentValue(IsDeleteJobMandatoryProperty, jobValue < 1);
                }
                else
                {
                    archiveControl.SetCurrentValue(DeleteItemInputTextProperty, "");
                }
            }
        }

        #endregion

        #region Dependency Value - milled archive

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("definiert ob geschliffene Elemente ins Archiv bewegt werden sollen")]
        public bool MoveMilledToArchiveValue
        {
            get
            {
                return (bool)GetValue(MoveMilledToArchiveValueProperty);
            }
            set
            {
                SetValue(MoveMilledToArchiveValueProperty, value);
            }
        }

        /// <summary>
        /// Mirrors the incoming setting into IsMoveMilledToArchiveActive; because the two are then
        /// equal, that property's handler sends no message for this copy.
        /// </summary>
        private static void MoveMilledToArchiveValuePropertyChanged(DependencyObject sender, 
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                bool archiveValue = (bool)args.NewValue;
                archiveControl.SetCurrentValue(IsMoveMilledToArchiveActiveProperty, archiveValue);
            }
        }

        #endregion

        #region move to archive active

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("move to archive aktive")]
        public bool IsMoveToArchiveActive
        {
            get
            {
                return (bool)GetValue(IsMoveToArchiveActiveProperty);
            }
            set
            {
                SetValue(IsMoveToArchiveActiveProperty, value);
            }
        }

        /// <summary>
        /// Runs whenever the switch changes, from the user or from
        /// MoveToArchiveValuePropertyChanged; the new value is already stored, so the message
        /// reports the new state.
        /// </summary>
        private static void IsMoveToArchiveActivePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                bool archiveActive = (bool)args.NewValue;
                archiveControl.SendMessage();
                // Switching on marks the rule mandatory whatever its current text holds, and only
                // the next text change recomputes the flag from the entry; switching off clears
                // it.
                archiveControl.SetCurrentValue(IsMoveToArchiveMandatoryProperty, archiveActive);
            }
        }

        #endregion

        #region milled to archiv

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("milled to archive ?")]
        public bool IsMoveMilledToArchiveActive
        {
            get
            {
                return (bool)GetValue(IsMoveMilledToArchiveActiveProperty);
            }
            set
            {
                SetValue(IsMoveMilledToArchiveActiveProperty, value);
            }
        }

        /// <summary>
        /// Sends only when the new switch value differs from MoveMilledToArchiveValue, so the copy
        /// made in MoveMilledToArchiveValuePropertyChanged stays silent while a user toggle away
        /// from it is sent.
        /// </summary>
        private static void IsMoveMilledToArchiveActivePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                bool milledArchiveTarget = (bool)args.NewValue;
                if (!milledArchiveTarget.Equals(archiveControl.MoveMilledToArchiveValue))
                {
                    archiveControl.SendMessage();
                }
            }
        }

        #endregion

        #region delete item active
        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("aktiviert delete option")]
        public bool IsDeleteItemsActive
        {
            get
            {
                return (bool)GetValue(IsDeleteItemsActiveProperty);
            }
            set
            {
                SetValue(IsDeleteItemsActiveProperty, value);
            }
        }

        /// <summary>
        /// Same pattern as IsMoveToArchiveActivePropertyChanged for the delete-item rule and
        /// IsDeleteJobMandatory.
        /// </summary>
        private static void IsDeleteItemsActivePropertyChanged(DependencyObject sender, 
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                bool deleteJobActive = (bool)args.NewValue;
                archiveControl.SendMessage();
	            archiveControl.SetCurrentValue(IsDeleteJobMandatoryProperty, deleteJobActive);
            }
        }

        #endregion

        #region delete blanks active
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("aktiviert delte Blanks option")]
        public bool IsDeleteBlanksActive
        {
            get
            {
                return (bool)GetValue(IsDeleteBlanksActiveProperty);
            }
            set
            {
                SetValue(IsDeleteBlanksActiveProperty, value);
            }
        }

        /// <summary>
        /// Same pattern for the delete-blank rule and IsDeleteBlankMandatory.
        /// </summary>
        private static void IsDeleteBlanksActivePropertyChanged(DependencyObject sender, 
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                bool deleteBlankActive = (bool)args.NewValue;
                archiveControl.SendMessage();
                archiveControl.SetCurrentValue(IsDeleteBlankMandatoryProperty, deleteBlankActive);
            }
        }

        #endregion

        #region selected move to archive unit

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("unit collection")]
        public TimeUnit SelectedMoveToArchUnit
        {
            get
            {
                return (TimeUnit) GetValue(SelectedMoveToArchUnitProperty);
            }
            set
            {
                SetValue(SelectedMoveToArchUnitProperty, value);
            }
        }

        /// <summary>
        /// Sends when the chosen unit differs from the unit implied by MoveToArchiveValue: with 14
        /// days stored, choosing Weeks sends nothing while Days or Months sends. A change whose old
        /// value is UnsetValue is skipped.
        /// </summary>
        private static void SelectedMoveToArchUnitPropertyChanged(DependencyObject sender, 
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                // For the default -1, GetTimeUnit returns Days, so choosing any other unit sends.
                if (!((TimeUnit) args.NewValue).Equals(archiveControl.GetTimeUnit(archiveControl.MoveToArchiveValue))
                    && !args.OldValue.Equals(DependencyProperty.UnsetValue))
                {
                    archiveControl.SendMessage();
                }
            }
        }
        #endregion
        #region selected delete blank unit

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public TimeUnit SelectedDeleteBlankUnit
        {
            get
            {
                return (TimeUnit)GetValue(SelectedDeleteBlankUnitProperty);
            }
            set
            {
                SetValue(SelectedDeleteBlankUnitProperty, value);
            }
        }

        /// <summary>
        /// Same check against DeleteBlankValue for the delete-blank unit.
        /// </summary>
        private static void SelectedDeleteBlankUnitPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                if (!((TimeUnit) args.NewValue).Equals(archiveControl.GetTimeUnit(archiveControl.DeleteBlankValue))
                    && !args.OldValue.Equals(DependencyProperty.UnsetValue))
                {
                    archiveControl.SendMessage();
                }
            }
        }

        #endregion

        #region selected delete item unit

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Timeunit für delete Item")]
        public TimeUnit SelectedDeleteItemUnit
        {
            get
            {
                return (TimeUnit)GetValue(SelectedDeleteItemUnitProperty);
            }
            set
            {
                SetValue(SelectedDeleteItemUnitProperty, value);
            }
        }

        /// <summary>
        /// Same check against DeleteItemValue for the delete-item unit.
        /// </summary>
        private static void SelectedDeleteItemUnitPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                if (!((TimeUnit) args.NewValue).Equals(archiveControl.GetTimeUnit(archiveControl.DeleteItemValue))
                    && !args.OldValue.Equals(DependencyProperty.UnsetValue))
                {
                    archiveControl.SendMessage();
                }
            }
        }

        #endregion

        #region move to archive inputText
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Eingabewert move to arch")]
        public string MoveToArchInputText
        {
            get
            {
                return (string)GetValue(MoveToArchInputTextProperty);
            }
            set
            {
                SetValue(MoveToArchInputTextProperty, value);
            }
        }

        /// <summary>
        /// Parses each new move-to-archive text; if the number is 0 or more and the unit is a
        /// defined TimeUnit, it sends when number times unit differs from MoveToArchiveValue. With
        /// 14 stored and Weeks selected, "2" sends nothing and "3" (21 days) sends.
        /// </summary>
        private static void MoveToArchInputTextPropertyChanged(DependencyObject sender, 
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                string archiveInput = (string)args.NewValue;
                // Empty, non-numeric, negative and out-of-range text all fail the check below, so
                // they never send from here.
                int archiveInputVal = parseInputText(archiveInput);

                if (Enum.IsDefined(typeof(TimeUnit), archiveControl.SelectedMoveToArchUnit) && archiveInputVal > -1)
                {

                    // MoveToArchiveValue is not written in this class, so each new text is
                    // compared with the count last supplied to the control, not with the previous
                    // entry.
                    if (!(archiveInputVal * (int)(archiveControl.SelectedMoveToArchUnit)).Equals(archiveControl.MoveToArchiveValue)) {
                    
                        archiveControl.SendMessage();
                    }
                
                }
                // Recomputed on every text change, even when nothing is sent: true when the rule
                // is active and the entry is below 1 or unparsable.
                archiveControl.SetCurrentValue(IsMoveToArchiveMandatoryProperty, 
                    (archiveInputVal < 1 && archiveControl.IsMoveToArchiveActive));
            }
        }
        #endregion
        #region delete blank inputText
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Eingabewert move to arch")]
        public string DeleteBlankInputText
        {
            get
            {
                return (string)GetValue(DeleteBlankInputTextProperty);
            }
            set
            {
                SetValue(DeleteBlankInputTextProperty, value);
            }
        }

        /// <summary>
        /// Same handling as MoveToArchInputTextPropertyChanged, compared with DeleteBlankValue and
        /// SelectedDeleteBlankUnit.
        /// </summary>
        private static void DeleteBlankInputTextPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                string delBlankInput = (string)args.NewValue;
                int delBlankInputVal = parseInputText(delBlankInput);

                if (Enum.IsDefined(typeof(TimeUnit), archiveControl.SelectedDeleteBlankUnit) && delBlankInputVal > -1)
                {

                    if (!(delBlankInputVal * (int)(archiveControl.SelectedDeleteBlankUnit)).Equals(archiveControl.DeleteBlankValue))
                    {
                        archiveControl.SendMessage();
                    }
                }
                archiveControl.SetCurrentValue(IsDeleteBlankMandatoryProperty,
                    (delBlankInputVal < 1 && archiveControl.IsDeleteBlanksActive));

            }
        }
        #endregion
        #region delete item inputText
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Eingabewert move to arch")]
        public string DeleteItemInputText
        {
            get
            {
                return (string)GetValue(DeleteItemInputTextProperty);
            }
            set
            {
                SetValue(DeleteItemInputTextProperty, value);
            }
        }

        /// <summary>
        /// Same handling for the delete-item text, compared with DeleteItemValue and
        /// SelectedDeleteItemUnit.
        /// </summary>
        private static void DeleteItemInputTextPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterConfigArchiveControl archiveControl = sender as SiCTilePresenterConfigArchiveControl;
            if (archiveControl != null && args.NewValue != null)
            {
                string delItemInput = (string)args.NewValue;
                int delItemInputVal = parseInputText(delItemInput);

                if (Enum.IsDefined(typeof(TimeUnit), archiveControl.SelectedDeleteItemUnit) && delItemInputVal > - 1)
                {

                    if (!(delItemInputVal * (int)(archiveControl.SelectedDeleteItemUnit)).Equals(archiveControl.DeleteItemValue))
                    {
                        archiveControl.SendMessage();
                    }
                }
                archiveControl.SetCurrentValue(IsDeleteJobMandatoryProperty, 
                    (delItemInputVal < 1 && archiveControl.IsDeleteItemsActive));

            }
        }
        #endregion

        #region property - is move to archive mandatory
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ist Eingabe zwingend notwendig (move to archive input)")]
        public bool IsMoveToArchiveMandatory
        {
            get
            {
                return (bool)GetValue(IsMoveToArchiveMandatoryProperty);
            }
            set
            {
                SetValue(IsMoveToArchiveMandatoryProperty, value);
            }
        }
        #endregion

        #region property - is delete job mandatory
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ist Eingabe zwingend notwendig (delete job input)")]
        public bool IsDeleteJobMandatory
        {
            get
            {
                return (bool) GetValue(IsDeleteJobMandatoryProperty);
            }
            set
            {
                SetValue(IsDeleteJobMandatoryProperty, value);
            }
        }
        #endregion

        #region property - is delete blank mandatory
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ist Eingabe zwingend notwendig (delete blank input)")]
        public bool IsDeleteBlankMandatory
        {
            get
            {
                return (bool) GetValue(IsDeleteBlankMandatoryProperty);

            }
            set
            {
                SetValue(IsDeleteBlankMandatoryProperty, value);
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Builds the configuration from the current properties; it reads the input texts and units
        /// rather than the incoming Value properties, so it reports what is entered now. Each rule
        /// is the entered number times its unit in days, or -1 when the rule is off or its entry is
        /// negative or not a number.
        /// </summary>
        protected SiSConfigArchiveInfo GenerateMessageData()
        {
            SiSConfigArchiveInfo msgData = new SiSConfigArchiveInfo();

            if (IsDeleteBlanksActive)
            {
                int blankVal = parseInputText(DeleteBlankInputText);
                // For example "2" with Months gives 60, while "abc" or "-3" gives -1.
                msgData.m_iDeleteBlankRule = (blankVal >= 0) ? blankVal*(int)(SelectedDeleteBlankUnit) : -1;
            }
            else
            {
                msgData.m_iDeleteBlankRule = -1;
            }

            if (IsDeleteItemsActive)
            {
                int deleteItemVal = parseInputText(DeleteItemInputText);
                msgData.m_iDeleteItemRule = (deleteItemVal >= 0) ? deleteItemVal * (int)(SelectedDeleteItemUnit) : -1;
            }
            else
            {
                msgData.m_iDeleteItemRule = -1;
            }

            if (IsMoveToArchiveActive)
            {
                int archiveMoveVal = parseInputText(MoveToArchInputText);
                msgData.m_iMoveToArchiveRule = (archiveMoveVal >= 0) ? archiveMoveVal * (int)(SelectedMoveToArchUnit) : -1;
            }
            else
            {
                msgData.m_iMoveToArchiveRule = -1;
            }

            // The switches travel with the rules, so an inactive rule arrives as -1 with its flag
            // false, and an active rule with a bad entry arrives as -1 with its flag true.
            msgData.m_bIsDeleteBlanksActive = IsDeleteBlanksActive;
            msgData.m_bIsDeleteItemsActive = IsDeleteItemsActive;
            msgData.m_bIsMoveToArchiveActive = IsMoveToArchiveActive;
            msgData.m_tsMoveMilledToArchive = IsMoveMilledToArchiveActive;

            // A null path leaves m_sArchivePath as the new info object set it.
            if (PathText != null)
            {
                msgData.m_sArchivePath = PathText;
            }
           
            return msgData;
        }

        /// <summary>
        /// Called from the switch, unit and text handlers and after a folder is chosen; each call
        /// sends the full configuration, not just the changed field, keyed by SelectionListKey.
        /// </summary>
        protected void SendMessage()
        {
            SiSMessageWFASelectionListData msgInfo = new SiSMessageWFASelectionListData();
            msgInfo.m_ConfigArchiveInfo = GenerateMessageData();
            msgInfo.selectionListKey = SelectionListKey;
            SiCSelectionListManager.Instance.Send(msgInfo);
        }


        /// <summary>
        /// Connects the folder command to its execute and can-execute handlers once the control is
        /// loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand,
                CanDoOpenFileDialogCommand));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand,
                CanDoOpenFileDialogCommand));
        }

        #endregion

        /// <summary>
        /// My Routed Ui Command 
        /// </summary>
        public RoutedUICommand OpenFileDialogCommand
        {
            // Returns the one instance created with the control, so the binding and any command
            // source refer to the same command.
            get { return _openFileDialogCommand; }
        }

        private void CanDoOpenFileDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Only the "BrowseButton" parameter opens the dialog, starting at PathText. On OK the
        /// chosen folder goes to the view model's ArchivePath when DataContext is a
        /// SiCConfigArchiveInfoViewModel, otherwise straight into PathText, and a message follows;
        /// Cancel sends nothing.
        /// </summary>
        private void DoOpenFileDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.Equals("BrowseButton"))
            {
                var dialog = new FolderBrowserDialog {SelectedPath = PathText};
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    var viewModel = DataContext as SiCConfigArchiveInfoViewModel;
                    if (viewModel != null)
                    {
                        viewModel.ArchivePath = dialog.SelectedPath;
                    }
                    else
                    {
                        SetCurrentValue(PathTextProperty, dialog.SelectedPath);
                    }
                    // GenerateMessageData reads PathText, so in the view-model case the new folder
                    // appears in this message only if a binding has already carried ArchivePath
                    // into PathText.
                    SendMessage();
                }
            }
        }

        /// <summary>
        /// Picks the largest unit that divides the day count evenly, since each later, larger
        /// member overwrites earlier matches. 14 gives Weeks, 60 gives Months (not a multiple of
        /// 7), 210 gives Months though it is also 30 weeks, 730 gives Years, and 0 gives Years
        /// because 0 divides by every unit. Days is the fallback, as for 10 or -1.
        /// </summary>
        private TimeUnit GetTimeUnit(int unit)
        {
            TimeUnit returnUnit = TimeUnit.Days;
            foreach (TimeUnit tmpUnit in Enum.GetValues(typeof (TimeUnit)))
            {
                if (unit%((int)tmpUnit) == 0)
                {
                    returnUnit = tmpUnit;
                }
            }
            return returnUnit;
        }

        /// <summary>
        /// Turns a rule entry into an integer, giving -1 for null, empty, non-numeric or
        /// out-of-range text so callers treat any value below 0 as no entry. Int32.TryParse accepts
        /// surrounding whitespace and a sign, so " 5 " gives 5 and "-3" gives -3.
        /// </summary>
        private static int parseInputText(string inputText)
        {
            int parsedValue;
            bool parsed = Int32.TryParse(inputText, out parsedValue);

            if (!parsed)
            {
                parsedValue = -1;
            }
            return parsedValue;
        }
    }
}
