/*
 * A tile item that can show a checkbox or a radio button and sends a toggle request when its
 * checkbox command runs. The constructor binds a per-instance CheckBoxClickCommand. Its
 * can-execute and execute handlers act only when the sender is a ListViewItem whose DataContext is
 * a SiISelectionListItem. A click builds a message through a response builder. For material, block
 * company info and block info view models, it asks for the inverse of the current IsChecked
 * without changing the view model here. A normal item click on a block info view model instead
 * flips IsChecked locally before the base class handles it.
 */
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SiCommonGUI.Forms;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCTilePresenterItemControlWithCheckbox : SiCTilePresenterItemControl
    {

        #region Dependency-Properties

        // Using a DependencyProperty as the backing store for ShowCheckbox.
        public static readonly DependencyProperty ShowCheckboxProperty =
            DependencyProperty.Register("ShowCheckbox", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
                new FrameworkPropertyMetadata(false));


        [Browsable(true), Category("Evvovik"),
        Description("Zeigt die Checkbox an")]
        public bool ShowCheckbox
        {
            get { return (bool)GetValue(ShowCheckboxProperty); }
            set { SetValue(ShowCheckboxProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ShowRadioButton.
        public static readonly DependencyProperty ShowRadioButtonProperty =
            DependencyProperty.Register("ShowRadioButton", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
                new FrameworkPropertyMetadata(false));


        [Browsable(true), Category("Evvovik"),
        Description("Zeigt den RadioButton an")]
        public bool ShowRadioButton
        {
            get { return (bool)GetValue(ShowRadioButtonProperty); }
            set { SetValue(ShowRadioButtonProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsChecked.
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsCheckedChanged)));


        [Browsable(true), Category("Evvovik"),
        Description("Zeigt ob die Checkbox ausgewählt ist")]
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Empty: IsChecked is only stored for the template; changing it triggers no logic here.
        /// </summary>
        private static void IsCheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        // Using a DependencyProperty as the backing store for MaxTextBlockWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaxTextBlockWidthProperty =
            DependencyProperty.Register("MaxTextBlockWidth", typeof(int), typeof(SiCTilePresenterItemControlWithCheckbox),
                new FrameworkPropertyMetadata(120));



        [Browsable(true), Category("Evvovik"),
        Description("Maximale Breite der SiCTextBlocks unterhalb des Icons")]
        public int MaxTextBlockWidth
        {
            get { return (int)GetValue(MaxTextBlockWidthProperty); }
            set { SetValue(MaxTextBlockWidthProperty, value); }
        }


        #endregion Dependency-Properties


        #region public Properties:
        /// <summary>
        /// This is an instance field, so each control owns its own command object, and the
        /// CommandBinding added in the constructor matches that instance only.
        /// </summary>
        private readonly RoutedUICommand _checkBoxCommand = new RoutedUICommand("CheckBoxClickCommand", "CheckBoxClickCommand", typeof(SiCTilePresenterControl));


        #endregion public Properties 

        public RoutedUICommand CheckBoxClickCommand
        {
            get
            {
                return _checkBoxCommand;
            }
        }


        /// <summary>
        /// Overrides the default style key so WPF looks up the theme style for this exact type
        /// rather than the base tile item style.
        /// </summary>
        static SiCTilePresenterItemControlWithCheckbox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterItemControlWithCheckbox),
            new FrameworkPropertyMetadata(typeof(SiCTilePresenterItemControlWithCheckbox)));
        }

        public SiCTilePresenterItemControlWithCheckbox()
        {
            this.CommandBindings.Add(new CommandBinding(CheckBoxClickCommand, DoCheckBoxClickCommand, CanDoCheckBoxCommand));

        }

        /// <summary>
        /// Leaves CanExecute at its default value unless the sender is a ListViewItem carrying a
        /// SiISelectionListItem. In that case the command is enabled exactly when the item is
        /// enabled.
        /// </summary>
        private void CanDoCheckBoxCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!(sender is ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemDC))
            {
                return;
            }
            e.CanExecute = itemDC.IsEnabled;
        }

        private void DoCheckBoxClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(sender is ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemDC))
            {
                return;
            }
            OnCheckBoxClicked(itemDC, SiESelectionClickType.Single);
        }


        /// <summary>
        /// Sends nothing if no response builder exists for the item, if BuildResponseMessage
        /// returns false, or if the item is none of the three handled view model types. The
        /// branches are checked in order, and the first match sends and returns.
        /// </summary>
        protected virtual void OnCheckBoxClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item == null)
            {
                return;
            }
            SiSMessageWFASelectionListData itemMsg = new SiSMessageWFASelectionListData() { selectionListKey = this.SelectionListKey };

            SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);

            //Block anlegen
            if (responseBuilder != null && responseBuilder.BuildResponseMessage(item, ref itemMsg))
            {
                //Materialauswertung
                if (item is SiCMaterialViewModel)
                {
                    SiCMaterialViewModel material = item as SiCMaterialViewModel;
                    // Requests the opposite of the current state: an unchecked material produces
                    // m_tsIsChecked = true. The view model itself stays unchanged until an update
                    // comes back.
                    itemMsg.m_Material.m_tsIsChecked = !(material.IsChecked);
                    SiCSelectionListManager.Instance.Send(itemMsg);
                    return;
                }
                if (item is SiCBlockCompanyInfoViewModel)
                {
                    SiCBlockCompanyInfoViewModel blockCompInfo = item as SiCBlockCompanyInfoViewModel;
                    itemMsg.m_BlockCompanyInfo.m_tsIsChecked = !(blockCompInfo.IsChecked);
                    SiCSelectionListManager.Instance.Send(itemMsg);
                    return;
                }
                if (item is SiCBlockInfoViewModel)
                {
                    SiCBlockInfoViewModel blockCompInfo = item as SiCBlockInfoViewModel;
                    itemMsg.m_BlockInfo.m_tsIsChecked = !(blockCompInfo.IsChecked);
                    SiCSelectionListManager.Instance.Send(itemMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Widening happens only after the template is applied and only if the DataContext is
        /// already a SiISelectionListItem at that moment; a later DataContext change does not
        /// re-run this logic.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.DataContext is SiISelectionListItem item )
            {
                if (item.Parent is SiCTilePresenterModel pm)
                {
                    var target  = pm.SelectionListTarget;
                    // Both Meas and Material list targets qualify, but the width changes only when
                    // the GUI element key itself resolves to Meas. A Material list whose key
                    // resolves to Meas is widened; any other combination keeps 120.
                    if (target == SiESelectionTarget.Meas || SiESelectionTarget.Material == target)
                    {
                        if (pm.GuiElementKey != null)
                        {
                            SiESelectionTarget type = pm.GuiElementKey.GetTarget();
                            if (type == SiESelectionTarget.Meas)
                            {
                                this.MaxTextBlockWidth = 170;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only block info view models are toggled locally before the base click handling, so the
        /// base class sees the already flipped IsChecked. All other item types pass through
        /// unchanged.
        /// </summary>
        protected override void OnItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item is SiCBlockInfoViewModel blockInfo)
            {
                blockInfo.IsChecked = !blockInfo.IsChecked;
                item = blockInfo;
            }
            base.OnItemClicked(item, clickType);
        }

    }
}
