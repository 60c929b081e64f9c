using VelleVan.Consts;
using SiCommonGUI.Controls.Administration;
using FenraNo.StepMenu;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Text input inside a step menu item. It shows the item's data, sends the text on Return,
    /// and sends one empty text when the user empties a box whose content was sent.
    /// </summary>
    public abstract class SiCStepMenuTextInputBase : SiCTextInputBase
    {
        /// <summary>
        /// One descriptor is shared by all instances; the handlers added per item differ.
        /// </summary>
        private static readonly DependencyPropertyDescriptor itemDataDescriptor =
            DependencyPropertyDescriptor.FromProperty(SiCStepMenuItemProxy.DataProperty, typeof(SiCStepMenuItemProxy<SiEMenuItemFunction>));

        /// <summary>
        /// Item of the step menu whose data is shown.
        /// </summary>
        protected SiCStepMenuItemProxy<SiEMenuItemFunction> _item;

        /// <summary>
        /// Records that a text went out, so emptying the box sends one empty text.
        /// </summary>
        protected bool _contentHasBeenSent;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (InputTextBox != null)
            {
                InputText = GetItemDataString(false);
                // Text taken from the item counts as sent, so clearing it sends an empty text.
                _contentHasBeenSent = !string.IsNullOrEmpty(InputText);
            }
        }

        protected override void OnLoaded(object sender, RoutedEventArgs args)
        {
            base.OnLoaded(sender, args);
            if (InputTextBox != null)
            {
                InputTextBox.KeyDown -= InputTextBox_KeyDown;
                InputTextBox.KeyDown += InputTextBox_KeyDown;
            }

            if (_item != null)
            {
                itemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                itemDataDescriptor.AddValueChanged(_item, ItemDataChanged);
            }
        }

        protected override void OnUnloaded(object sender, RoutedEventArgs args)
        {
            base.OnUnloaded(sender, args);
            if (InputTextBox != null)
            {
                InputTextBox.KeyDown -= InputTextBox_KeyDown;
            }

            if (_item != null)
            {
                itemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                _item = null;
            }
        }

        private void InputTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SendMessage(InputText);
                _contentHasBeenSent = true;
            }
        }

        protected override void OnInputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            DoGUIAutomation(InputText);
            if (InputText.Length == 0 && _contentHasBeenSent)
            {
                SendMessage(InputText);
                _contentHasBeenSent = false;
            }
        }

        private void ItemDataChanged(object sender, EventArgs e)
        {
            InputText = GetItemDataString(true);
        }

        /// <summary>
        /// Tracks the step menu item this control belongs to, moving the data change handler to it
        /// when refreshValueChanged is true, and returns the text its data shows.
        /// </summary>
        protected virtual string GetItemDataString(bool refreshValueChanged)
        {
            var newItem = SiCStepMenuHelper.GetStepMenuItem(this);
            if (_item != newItem)
            {
                if (_item != null && refreshValueChanged)
                {
                    itemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                }
                _item = newItem;
                if (_item != null && refreshValueChanged)
                {
                    itemDataDescriptor.AddValueChanged(_item, ItemDataChanged);
                }
            }

            return SetText(_item?.Data as string);
        }
    }
}
