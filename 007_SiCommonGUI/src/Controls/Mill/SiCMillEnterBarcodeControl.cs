/*
 * A TextBox that shows and edits a barcode for the step menu item it belongs to. Text from the
 * item's Data is taken only when it starts with '*', and the star is removed. Every change of Text
 * stores the new text in SiCMillStatusManager under the item's target ID and posts a mill-info
 * response holding the text with a '*' in front. Text loaded from Data or from an incoming message
 * therefore goes through the same path. The handler for incoming mill-info messages is registered
 * on Loaded and removed on Unloaded, and so is the item's Data handler.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Mill.Status;
using SiCommonGUI.Controls.StepMenu;
using FenraNo.StepMenu;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillEnterBarcodeControl : TextBox
    {
        #region DependencyObject

        private static DependencyPropertyDescriptor ItemDataDescriptor;
        private SiCStepMenuItemProxy<SiEMenuItemFunction> _item;

        #endregion

        #region static Constructor
        static SiCMillEnterBarcodeControl()
        {
            ItemDataDescriptor = DependencyPropertyDescriptor.FromProperty(SiCStepMenuItemProxy.DataProperty, typeof(SiCStepMenuItemProxy<SiEMenuItemFunction>));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillEnterBarcodeControl), new FrameworkPropertyMetadata(typeof(SiCMillEnterBarcodeControl)));
            // Overriding the Text metadata attaches TextPropertyChanged to every change of Text on
            // this type, including changes made by SetText.
            TextProperty.OverrideMetadata(typeof(SiCMillEnterBarcodeControl), new FrameworkPropertyMetadata(string.Empty, TextPropertyChanged));
        }
        #endregion

        /// <summary>
        ///     Called when the DependencyProperty Text has been changed
        /// </summary>
        /// <param name="sender">The Control being notified</param>
        /// <param name="args">Data for the Text being changed event</param>
        private static void TextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMillEnterBarcodeControl settingBtnCtrl = sender as SiCMillEnterBarcodeControl;
            if (settingBtnCtrl != null && args.NewValue != null)
            {
                settingBtnCtrl.CoerceValue(TextProperty);

                // Without a menu key the dictionary update is skipped, but SendBarcode still runs
                // and does its own key check.
                var menuKey = SiCStepMenuHelper.GetStepMenuKey(settingBtnCtrl._item);
                if (menuKey != null)
                {
                    SiCMillStatusManager.Instance.UpdateRestaurationBarcodeDictionary(menuKey.GetTargetID(), settingBtnCtrl.Text);
                }

                settingBtnCtrl.SendBarcode(settingBtnCtrl.Text);
            }
        }

        public SiCMillEnterBarcodeControl()
        {
            Loaded += (sender, args) =>
            {
                // The item is resolved without subscribing, and the Data handler is attached just
                // below; removing it first keeps a single subscription if Loaded runs again.
                SetText(GetItemDataString(false));
                RegisterMessages();

                if (_item != null)
                {
                    ItemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                    ItemDataDescriptor.AddValueChanged(_item, ItemDataChanged);
                }
            };

            Unloaded += (sender, args) =>
            {
                UnregisterMessages();

                if (_item != null)
                {
                    ItemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                    _item = null;
                }
            };
        }

        /// <summary>
        /// Moves the Data subscription to the newly resolved item when refreshValueChanged is true,
        /// and returns the Data as a string, or null when there is no item.
        /// </summary>
        private string GetItemDataString(bool refreshValueChanged)
        {
            var newItem = SiCStepMenuHelper.GetStepMenuItem(this);
            if (_item != newItem)
            {
                if (_item != null)
                {
                    if (refreshValueChanged)
                        ItemDataDescriptor.RemoveValueChanged(_item, ItemDataChanged);
                }
                _item = newItem;
                if (_item != null)
                {
                    if (refreshValueChanged)
                        ItemDataDescriptor.AddValueChanged(_item, ItemDataChanged);
                }
            }

            return _item?.Data as string;
        }

        private void ItemDataChanged(object sender, EventArgs e)
        {
            SetText(GetItemDataString(true));
        }

        
        /// <summary>
        /// "*12345" sets Text to "12345" and null clears it, but text without a leading star, or an
        /// empty string, leaves the current Text unchanged.
        /// </summary>
        private void SetText(string newText)
        {
            if (newText == null)
            {
                Text = string.Empty;
                return;
            }
            if (newText.Length > 0 && newText[0] == '*')
            {
                Text = newText.Substring(1);
            }
        }

        #region MessageHandling

        protected void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3)).Register(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
        }

        public void UnregisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3)).Unregister(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
        }

        protected void SendBarcode(string currentBarcode)
        {
            // The added star is the same prefix SetText removes, so a barcode posted here and sent
            // back is shown without it.
            currentBarcode = currentBarcode.Insert(0, "*");
            var newMillResponse = new SiSNewMillInfoResponse();
            newMillResponse.eButtonType = ENewMillButtonType.BUTTON_PREPARATION;
            newMillResponse.eInfo = ENewMillInfoType.SERIAL_NUMBER;
            newMillResponse.sResult = currentBarcode;
            // The key is checked for null before GetTargetID is called, as in
            // TextPropertyChanged.
            var restorationId = SiCStepMenuHelper.GetStepMenuKey(_item);
            // With no key for the item there is no restoration ID to look up a serial number for,
            // so nothing is posted.
            if (restorationId == null)
                return;
            newMillResponse.keyContext = new SiCNewMillContextKey(SiENewMillContextTarget.RESTORATION, SiENewMillContextTargetKind.CONTEXT_COM, 
                SiCMillStatusManager.Instance.GetSerialNumberFromRestorationId(restorationId.GetTargetID()));
            new SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(newMillResponse).Post();
        }


        protected void OnMessageArrived(SiSNewMillInfoParams data)
        {
            // Only serial-number messages for a restoration with a communication context are
            // taken; all others are ignored.
            if (data.eInfo == ENewMillInfoType.SERIAL_NUMBER && data.keyContext != null &&
                data.keyContext.GetTarget() == SiENewMillContextTarget.RESTORATION
                && data.keyContext.GetTargetKind() == SiENewMillContextTargetKind.CONTEXT_COM)
            {
                Focus();
                SetText(data.sInput);
                // Moves the caret to the end so that further typing appends to the loaded barcode.
                CaretIndex = Text.Length;
            }
        }
        #endregion
    }
}
