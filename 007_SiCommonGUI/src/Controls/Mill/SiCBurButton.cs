/**
 *      @brief    <b>Custom ListBox Item Control für BurButtons </b>
 */

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Hält die Implementierung eines MILL List Items.    
    /// </summary>
    public class SiCBurButton : ListBoxItem
    {
        /// <summary>
        /// These three flags are static, so every SiCBurButton instance shares them.
        /// checkCombinations writes _isBurSelected and _isBurInstalled for one button, and
        /// updateVisualStates reads them straight away in the same call. That is why their values
        /// only mean something during a single checkCombinations run.
        /// </summary>
        private static bool _isBurInstalled = false;
        private static bool _isBurSelected = false;
        private static bool _isSelectionActive = false;

        /// <summary>
        /// These per-instance flags record which inputs have changed at least once. initialized
        /// reads them so that no visual state is computed from properties still at their defaults.
        /// A flag is only set from a change callback, and WPF does not call that callback when the
        /// new value equals the current one. Setting a property to its default 0 therefore leaves
        /// its flag false.
        /// </summary>
        private bool _isTypeSet = false;
        private bool _isSelectionLeftSet = false;
        private bool _isSelectionRightSet = false;
        private bool _isInsertionLeftSet = false;
        private bool _isInsertionRightSet = false;
        private bool _isTemplateApplied = false;

        /// <summary>
        /// Caches a positive result of initialized. Only getInitState writes it, and once it is
        /// true getInitState stops re-checking the flags.
        /// </summary>
        private bool _isAllInitialized = false;

        /// <summary>
        /// Identifier für <see cref="ButtonImage"/>
        /// </summary>
        public static readonly DependencyProperty ButtonImageProperty =
            DependencyProperty.Register("ButtonImage",
                                        typeof(ImageSource),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Das Bild welches den Bur-Button repräsentiert.
        /// </summary>
        public ImageSource ButtonImage
        {
            get
            {
                return (ImageSource)GetValue(ButtonImageProperty);
            }
            set
            {
                SetValue(ButtonImageProperty, value);
            }
        }

        /// <summary>
        /// Identifier für <see cref="IsRight"/>
        /// </summary>
        public static readonly DependencyProperty IsRightProperty =
            DependencyProperty.Register("IsRight",
                                       typeof(bool),
                                       typeof(SiCBurButton),
                                       new FrameworkPropertyMetadata(false, IsRightChanged));
        /// <summary>
        /// Chooses which side this button shows. True selects the right-hand properties
        /// (rightSelected, RightBurInserted, rightBroken) in initialized, checkCombinations and
        /// updateVisualStates; false selects the left-hand ones.
        /// </summary>
        public bool IsRight
        {
            get
            {
                return (bool)GetValue(IsRightProperty);
            }
            set
            {
                SetValue(IsRightProperty, value);
            }
        }

        /// <summary>
        /// Only switches the side visual state. It does not call checkCombinations, so changing
        /// IsRight later does not recompute the selection or installation states until another
        /// watched property changes.
        /// </summary>
        private static void IsRightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is SiCBurButton))
                return;

            var newValue = (bool)e.NewValue;
            SetState(d, newValue);
        }

        /// <summary>
        /// Moves the control to the "isRight" or "isLeft" visual state without transitions. Before
        /// a template exists, GoToState finds no states and returns false. For that reason
        /// OnApplyTemplate calls this again.
        /// </summary>
        private static void SetState(DependencyObject d, bool value)
        {
            if (value)
            {
                VisualStateManager.GoToState(d as SiCBurButton, "isRight", false);
            }
            else
            {
                VisualStateManager.GoToState(d as SiCBurButton, "isLeft", false);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="leftSelected"/>
        /// </summary>
        public static readonly DependencyProperty leftSelectedProperty =
            DependencyProperty.Register("leftSelected",
                                        typeof(Int32),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(leftSelectedChanged));
        /// <summary>
        /// Bur type currently selected on the left side. checkCombinations compares it with Type.
        /// updateVisualStates compares it with SiEMillAvailableBur.NoBur to tell whether any
        /// selection is active.
        /// </summary>
        public Int32 leftSelected
        {
            get
            {
                return (Int32)GetValue(leftSelectedProperty);
            }
            set
            {
                SetValue(leftSelectedProperty, value);
            }
        }

        /// <summary>
        /// Marks the left selection as provided, then re-evaluates. Nothing is drawn until
        /// initialized sees every flag it needs for the button's side.
        /// </summary>
        private static void leftSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                // Set before checkCombinations so that this very change can complete
                // initialization.
                item._isSelectionLeftSet = true;
                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="rightSelected"/>
        /// </summary>
        public static readonly DependencyProperty rightSelectedProperty =
            DependencyProperty.Register("rightSelected",
                                        typeof(Int32),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(rightSelectedChanged));
        public Int32 rightSelected
        {
            get
            {
                return (Int32)GetValue(rightSelectedProperty);
            }
            set
            {
                SetValue(rightSelectedProperty, value);
            }
        }

        /// <summary>
        /// Mirror of leftSelectedChanged for the right side. It sets _isSelectionRightSet, which
        /// initialized requires only when IsRight is true.
        /// </summary>
        private static void rightSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                item._isSelectionRightSet = true;
                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="compatible"/>
        /// </summary>
        public static readonly DependencyProperty CompatibleProperty =
            DependencyProperty.Register("compatible",
                                        typeof(bool),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(compatibleChanged));
        /// <summary>
        /// Read only in updateVisualStates, in the branch where the other side has a selection and
        /// this bur is not installed. There it chooses between "CompatibleBur" and "NoBurChange".
        /// Its callback sets no flag, so it never affects whether initialization is complete.
        /// </summary>
        public bool compatible
        {
            get
            {
                return (bool)GetValue(CompatibleProperty);
            }
            set
            {
                SetValue(CompatibleProperty, value);
            }
        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style keyed by SiCBurButton
        /// instead of the ListBoxItem style. OnApplyTemplate depends on that template providing the
        /// named visual states.
        /// </summary>
        static SiCBurButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCBurButton), new FrameworkPropertyMetadata(typeof(SiCBurButton)));

        }

        /// <summary>
        /// Re-evaluates on every change, but the evaluation only takes effect once initialized
        /// passes.
        /// </summary>
        private static void compatibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
                checkCombinations(item);
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="mouseover"/>
        /// </summary>
        public static readonly DependencyProperty MouseOverProperty =
            DependencyProperty.Register("mouseover",
                                        typeof(bool),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(mouseoverChanged));
        /// <summary>
        /// Separate from ListBoxItem's own IsMouseOver. Only the callback below acts on it, moving
        /// the control between the "MouseOver" and "Normal" states.
        /// </summary>
        public bool mouseover
        {
            get
            {
                return (bool)GetValue(MouseOverProperty);
            }
            set
            {
                SetValue(MouseOverProperty, value);
            }
        }

        /// <summary>
        /// Hover states use transitions, and they are independent of the installed, compatible,
        /// selected and hint states set in updateVisualStates.
        /// </summary>
        private static void mouseoverChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                // NewValue arrives boxed, so Object.Equals compares it by value. A change to true
                // gives "MouseOver"; a change to false gives "Normal".
                if (Object.Equals(args.NewValue, true))
                    VisualStateManager.GoToState(item, "MouseOver", true);
                else
                    VisualStateManager.GoToState(item, "Normal", true);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="LeftBurInserted"/>
        /// </summary>
        public static readonly DependencyProperty LeftBurInsertedProperty =
            DependencyProperty.Register("LeftBurInserted",
                                        typeof(Int32),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(LeftBurInsertedChanged));
        /// <summary>
        /// Bur type currently inserted on the left side. checkCombinations compares it with Type to
        /// decide whether this button's bur is installed.
        /// </summary>
        [Category("Content")]
        [Description("Type of left inserted bur set")]
        public Int32 LeftBurInserted
        {
            get
            {
                return (Int32)GetValue(LeftBurInsertedProperty);
            }
            set
            {
                SetValue(LeftBurInsertedProperty, value);
            }
        }

        /// <summary>
        /// Marks the left insertion as provided and re-evaluates. Left-side buttons need this flag
        /// before any state is shown.
        /// </summary>
        private static void LeftBurInsertedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                item._isInsertionLeftSet = true;
                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="RightBurInserted"/>
        /// </summary>
        public static readonly DependencyProperty RightBurInsertedProperty =
            DependencyProperty.Register("RightBurInserted",
                                        typeof(Int32),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(RightBurInsertedChanged));
        [Category("Content")]
        [Description("Type of right inserted bur set")]
        public Int32 RightBurInserted
        {
            get
            {
                return (Int32)GetValue(RightBurInsertedProperty);
            }
            set
            {
                SetValue(RightBurInsertedProperty, value);
            }
        }

        /// <summary>
        /// Right-side counterpart of LeftBurInsertedChanged. Right-side buttons need
        /// _isInsertionRightSet before any state is shown.
        /// </summary>
        private static void RightBurInsertedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                item._isInsertionRightSet = true;
                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="Type"/>
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type",
                                        typeof(Int32),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(TypeChanged));
        /// <summary>
        /// The bur type this button stands for. The selected and inserted values of the button's
        /// side are compared against it. Both sides require _isTypeSet.
        /// </summary>
        public Int32 Type
        {
            get
            {
                return (Int32)GetValue(TypeProperty);
            }
            set
            {
                SetValue(TypeProperty, value);
            }
        }

        /// <summary>
        /// Sets _isTypeSet, which initialized requires for either side, then re-evaluates.
        /// </summary>
        private static void TypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                item._isTypeSet = true;
                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="leftBroken"/>
        /// </summary>
        public static readonly DependencyProperty leftBrokenProperty =
            DependencyProperty.Register("leftBroken",
                                        typeof(bool),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(leftBrokenPropertyChanged));
        public bool leftBroken
        {
            get
            {
                return (bool)GetValue(leftBrokenProperty);
            }
            set
            {
                SetValue(leftBrokenProperty, value);
            }
        }

        /// <summary>
        /// Sets no flag. A broken state only matters in updateVisualStates when no selection is
        /// active, the bur is installed and the button is on the left side.
        /// </summary>
        private static void leftBrokenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {
                checkCombinations(item);
            }


        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="rightBroken"/>
        /// </summary>
        public static readonly DependencyProperty rightBrokenProperty =
            DependencyProperty.Register("rightBroken",
                                        typeof(bool),
                                        typeof(SiCBurButton),
                                        new FrameworkPropertyMetadata(rightBrokenPropertyChanged));
        public bool rightBroken
        {
            get
            {
                return (bool)GetValue(rightBrokenProperty);
            }
            set
            {
                SetValue(rightBrokenProperty, value);
            }
        }

        /// <summary>
        /// Like leftBrokenPropertyChanged, but read only for right-side buttons, where an installed
        /// broken bur shows "BrokenBur" instead of "InstallBur".
        /// </summary>
        private static void rightBrokenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBurButton item;
            item = sender as SiCBurButton;
            if (item != null)
            {

                checkCombinations(item);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="burUsage"/>
        /// </summary>
        public static readonly DependencyProperty burUsageProperty =
            DependencyProperty.Register("burUsage",
                                        typeof(string),
                                        typeof(SiCBurButton));
        /// <summary>
        /// Plain string property with no change callback. It takes no part in the state
        /// computation.
        /// </summary>
        public string burUsage
        {
            get
            {
                return (string)GetValue(burUsageProperty);
            }
            set
            {
                SetValue(burUsageProperty, value);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="burTime"/>
        /// </summary>
        public static readonly DependencyProperty burTimeProperty =
            DependencyProperty.Register("burTime",
                                        typeof(string),
                                        typeof(SiCBurButton));
        /// <summary>
        /// Plain string property with no change callback. It takes no part in the state
        /// computation.
        /// </summary>
        public string burTime
        {
            get
            {
                return (string)GetValue(burTimeProperty);
            }
            set
            {
                SetValue(burTimeProperty, value);
            }
        }

        /// <summary>
        /// Identifier für die Eigenschaft <see cref="IsInstalled"/>.
        /// </summary>
        public static readonly DependencyProperty IsInstalledProperty =
            DependencyProperty.Register(
                "IsInstalled",
                typeof(bool),
                typeof(SiCBurButton),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Wert ob das Bur Installed ist.
        /// </summary>
        [Browsable(true), CategoryAttribute("Evvovik"), DescriptionAttribute("Wert ob das Bur Installed ist.")]
        public Boolean IsInstalled
        {
            // Written by updateVisualStates together with the "isInstalled"/"notInstalled" state,
            // so bindings can read the computed result.
            get { return (Boolean)GetValue(IsInstalledProperty); }
            set { SetValue(IsInstalledProperty, value); }
        }


        /// <summary>
        /// Identifier für die Eigenschaft <see cref="IsLastElement"/>.
        /// </summary>
        public static readonly DependencyProperty IsLastElementProperty =
            DependencyProperty.Register(
                "IsLastElement",
                typeof(bool),
                typeof(SiCBurButton),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// True, wenn diese Elemente die Letzte in der Liste ist.
        /// </summary>
        [Browsable(true), CategoryAttribute("Evvovik"), DescriptionAttribute("True, wenn diese Elemente die Letzte in der Liste ist.")]
        public Boolean IsLastElement
        {
            // Has no change callback and is not consulted when the visual states are computed.
            get { return (Boolean)GetValue(IsLastElementProperty); }
            set { SetValue(IsLastElementProperty, value); }
        }

        /// <summary>
        /// Returns the cached result once it is true. Otherwise it calls initialized and stores
        /// what that returns. A false result is not cached, so later calls check the flags again.
        /// </summary>
        private static bool getInitState(SiCBurButton button)
        {
            if (button._isAllInitialized)
            {
                return true;
            }
            else
            {
                button._isAllInitialized = initialized(button);
                if (button._isAllInitialized)
                    return true;
                return false;
            }
        }
        // check if all properties are set
        private static bool initialized(SiCBurButton button)
        {
            // Only the flags for the button's own side count. For a right button with Type,
            // rightSelected, RightBurInserted and the template set, the left flags can still be
            // false and the result is true.
            bool returnType = false;
            if (button.IsRight == true)
            {
                if (button._isTypeSet &&
                    button._isSelectionRightSet &&
                    button._isInsertionRightSet &&
                    button._isTemplateApplied)
                {
                    returnType = true;
                }
            }
            else
            {
                if (button._isTypeSet &&
                    button._isSelectionLeftSet &&
                    button._isInsertionLeftSet &&
                    button._isTemplateApplied)
                {
                    returnType = true;
                }
            }

            return returnType;

        }

        // check the states and change visual state
        private static void checkCombinations(SiCBurButton burButton)
        {
            // Before every required input has arrived, this returns without touching any state.
            // The first complete evaluation happens either in the last property callback or in
            // OnApplyTemplate, whichever comes later.
            if (initialized(burButton))
            {
                if (!burButton.IsRight)
                {
                    // Example: a left button with Type 3 and leftSelected 3 is selected. If
                    // LeftBurInserted is 5, it is not installed. updateVisualStates then shows
                    // "isSelected", "isInstalled", "compatible" and "InsertBur".
                    if (burButton.leftSelected.Equals(burButton.Type))
                    {
                        _isBurSelected = true;
                    }
                    else
                    {
                        _isBurSelected = false;
                    }

                    if (burButton.LeftBurInserted.Equals(burButton.Type))
                    {
                        _isBurInstalled = true;
                    }
                    else
                    {
                        _isBurInstalled = false;
                    }
                }
                else
                {
                    // Same comparisons as the left branch, but against the right-side values.
                    if (burButton.rightSelected.Equals(burButton.Type))
                    {
                        _isBurSelected = true;
                    }
                    else
                    {
                        _isBurSelected = false;
                    }

                    if (burButton.RightBurInserted.Equals(burButton.Type))
                    {
                        _isBurInstalled = true;
                    }
                    else
                    {
                        _isBurInstalled = false;
                    }
                }
                // Must run right after the shared static flags are set, because updateVisualStates
                // reads them instead of taking parameters.
                updateVisualStates(burButton);
            }
        }
        // set the correct visual state
        private static void updateVisualStates(SiCBurButton burButton)
        {

            // Each variable holds the name of one visual state. Every branch below assigns all
            // four before they are applied.
            string isInstalled = string.Empty; // isInstalled, notInstalled
            string compatible = string.Empty; // compatible, incompatible
            string selected = string.Empty; // isSelected, notSelected
            string hint = string.Empty; // CompatibleBur, InsertBur, BrokenBur, ...


            // A selection counts as active as soon as either side has something other than NoBur,
            // even if it is the other side. For example, with leftSelected set, a right button
            // also enters the selection branch.
            if (burButton.leftSelected == (int)SiEMillAvailableBur.NoBur && burButton.rightSelected == (int)SiEMillAvailableBur.NoBur)
                _isSelectionActive = false;
            else
                _isSelectionActive = true;


            // With nothing selected on either side, only installation matters. An installed bur
            // offers "InstallBur" or "BrokenBur"; a missing one shows "NoBurChange" and
            // "incompatible".
            if (_isSelectionActive == false)                // kein Bur selektiert
            {
                if (!_isBurInstalled)
                {
                    isInstalled = "notInstalled";
                    burButton.IsInstalled = false;
                    hint = "NoBurChange";
                    compatible = "incompatible";
                }
                else // Bohrer installiert
                {
                    // The broken flag is taken from the button's own side, so a broken left bur
                    // does not mark right-side buttons.
                    if ((burButton.IsRight && burButton.rightBroken && _isBurInstalled)
                        || (!burButton.IsRight && burButton.leftBroken && _isBurInstalled))
                    {
                        hint = "BrokenBur";
                    }
                    else
                    {
                        hint = "InstallBur";
                    }

                    isInstalled = "isInstalled";
                    burButton.IsInstalled = true;
                    compatible = "compatible";
                }
                // With no active selection, no button can be in the selected state.
                selected = "notSelected";
            }
            else if (_isSelectionActive)          // Bohrer selektiert
            {
                // Prüfen ob links ein Bohrer selektiert ist.
                //
                if (burButton.leftSelected != (int)SiEMillAvailableBur.NoBur)
                {
                    // A left button whose own side has a selection. Its Type either matches that
                    // selection, giving "isSelected" with "InsertBur" or "ReplaceBur", or it does
                    // not, giving "RemoveBur" if it is installed and "NoBurChange" otherwise.
                    if (!burButton.IsRight)
                    {
                        // Insert versus replace depends on whether this button's own bur type is
                        // already the inserted one.
                        if (_isBurSelected)
                        {
                            selected = "isSelected";
                            isInstalled = "isInstalled";
                            burButton.IsInstalled = true;
                            compatible = "compatible";
                            if (!_isBurInstalled)
                            {
                                hint = "InsertBur";
                            }
                            else
                            {
                                hint = "ReplaceBur";
                            }
                        }
                        else
                        {
                            // A non-selected button is shown as "notInstalled" even when its bur
                            // is inserted. The hint then becomes "RemoveBur".
                            selected = "notSelected";
                            isInstalled = "notInstalled";
                            burButton.IsInstalled = false;
                            compatible = "incompatible";
                            if (_isBurInstalled)
                            {
                                hint = "RemoveBur";
                            }
                            else
                            {
                                hint = "NoBurChange";
                            }
                        }
                    }
                    else if (burButton.IsRight && burButton.rightSelected == (int)SiEMillAvailableBur.NoBur)      // buttonleft is configured als Right 
                    {
                        // A right button while only the left side has a selection. An installed
                        // bur shows "InstallBur". Otherwise the compatible property chooses
                        // between "CompatibleBur" and "NoBurChange".
                        if (_isBurInstalled)
                        {
                            isInstalled = "isInstalled";
                            burButton.IsInstalled = true;
                            compatible = "compatible";
                            hint = "InstallBur";
                        }
                        else
                        {
                            isInstalled = "notInstalled";
                            burButton.IsInstalled = false;
                            if (!burButton.compatible)
                            {
                                compatible = "incompatible";
                                hint = "NoBurChange";
                            }
                            else
                            {
                                compatible = "compatible";
                                hint = "CompatibleBur";
                            }
                        }
                        selected = "notSelected";
                    }
                }
                // Prüfen ob rechts ein Bohrer selektiert ist.
                //
                if (burButton.rightSelected != (int)SiEMillAvailableBur.NoBur)
                {
                    // Same as the left block, for a right button whose own side has a selection.
                    // This block runs after the left one, but for a given button only one of the
                    // two assigns, because each else-if requires the other side to be NoBur.
                    if (burButton.IsRight)
                    {
                        if (_isBurSelected)
                        {
                            selected = "isSelected";
                            isInstalled = "isInstalled";
                            burButton.IsInstalled = true;
                            compatible = "compatible";
                            if (!_isBurInstalled)
                            {
                                hint = "InsertBur";
                            }
                            else
                            {
                                hint = "ReplaceBur";
                            }
                        }
                        else
                        {
                            selected = "notSelected";
                            isInstalled = "notInstalled";
                            burButton.IsInstalled = false;
                            compatible = "incompatible";
                            if (_isBurInstalled)
                            {
                                hint = "RemoveBur";
                            }
                            else
                            {
                                hint = "NoBurChange";
                            }
                        }
                    }
                    else if (!burButton.IsRight && burButton.leftSelected == (int)SiEMillAvailableBur.NoBur)
                    {
                        // A left button while only the right side has a selection. It follows the
                        // same rules as the right-button case above.
                        if (_isBurInstalled)
                        {
                            isInstalled = "isInstalled";
                            burButton.IsInstalled = true;
                            compatible = "compatible";
                            hint = "InstallBur";
                        }
                        else
                        {
                            isInstalled = "notInstalled";
                            burButton.IsInstalled = false;
                            if (!burButton.compatible)
                            {
                                compatible = "incompatible";
                                hint = "NoBurChange";
                            }
                            else
                            {
                                compatible = "compatible";
                                hint = "CompatibleBur";
                            }
                        }
                        selected = "notSelected";
                    }
                }
            }
            // Four separate GoToState calls. A template has to keep these names in different state
            // groups, otherwise each call replaces the state set by the one before it.
            StateManager(burButton, isInstalled);
            StateManager(burButton, compatible);
            StateManager(burButton, selected);
            StateManager(burButton, hint);
        }
        /// <summary>
        /// Uses transitions. If the template has no state with this name, GoToState returns false
        /// and the control keeps its current state.
        /// </summary>
        private static void StateManager(SiCBurButton burButton, string visualState)
        {
            VisualStateManager.GoToState(burButton, visualState, true);
        }

        /// <summary>
        /// Until this runs, initialized fails for every button, so all property changes made before
        /// the template was applied are evaluated here at once.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Reapplies the side state, because calls made through IsRightChanged before the
            // template existed found no states to go to.
            SetState(this, this.IsRight);
            // This must be set before checkCombinations, because initialized requires
            // _isTemplateApplied for both sides.
            _isTemplateApplied = true;
            // Computes the states from whatever properties were set before the template existed.
            // If a required property has not changed yet, its callback does this work later.
            checkCombinations(this);
        }
    }
}
