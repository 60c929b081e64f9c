/*
 * Keeps one process-wide manager that subscribes to legend GUI messages and applies each message
 * to the shared legend model singleton. The first access through Instance or InitInstance creates
 * the manager and registers OnMessageArrived with the message manager's legend handler, and
 * ProcessMessage feeds data down the same path by hand. Nothing touches the model until an Add
 * message binds it. After that, each message can reset the appearance, add, modify or remove
 * items, and toggle header and toolbar parts.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Legend;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Managers
{
    public class SiCLegendManager
    {
        private static SiCLegendManager? instance;
        /// <summary>
        /// Stays null until the first Add message arrives, so any Modify or Delete message before
        /// that changes nothing.
        /// </summary>
        private SiCLegendModel? _LegendModel;

        #region Singleton realization
        private SiCLegendManager()
        {
        }

        public static SiCLegendManager Instance
        {
            get
            {
                // Going through InitInstance means reading Instance also creates the manager and
                // subscribes it on first use.
                InitInstance();
                return instance!;
            }
        }

        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new();

                instance.Register();
            }
        }
        #endregion

        #region Subscription
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUILegend)).Register(new SiCAPIMessageHandler<SiSMessageGUILegendData>.MsgDelegate(OnMessageArrived));
        }

        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUILegend)).Unregister(new SiCAPIMessageHandler<SiSMessageGUILegendData>.MsgDelegate(OnMessageArrived));
        }
        #endregion

        /// <summary>
        /// Runs the same logic as a subscribed message, so the model-binding rules apply here too.
        /// </summary>
        public void ProcessMessage(SiSMessageGUILegendData data)
        {
            OnMessageArrived(data);
        }

        private void OnMessageArrived(SiSMessageGUILegendData data)
        {
            // Only an Add binds the model. Because this is the first branch of the chain, the
            // appearance check below is skipped for that message, but its items and settings are
            // still applied further down.
            if (data.eMsgAction == SiEMessageAction.Add && _LegendModel == null)
            {
                _LegendModel = SiCLegendModel.Instance;

                _LegendModel.UpdateAppearance(data.m_eLegendAppearance);
            }
            else
            if ((data.eMsgAction == SiEMessageAction.Add || data.eMsgAction == SiEMessageAction.Modify) && _LegendModel != null && data.m_eLegendAppearance != _LegendModel.Appearance)
            {
                // Appearance is pushed only when it differs from the current one, so a repeated
                // Add or Modify with the same appearance leaves the model as it is.
                _LegendModel.UpdateAppearance(data.m_eLegendAppearance);
            }
            else
            if (data.eMsgAction == SiEMessageAction.Delete && _LegendModel != null)
            {
                // Delete clears the items for one target type and resets the header and toolbar.
                // The model stays bound, so the settings in the same message are still applied
                // afterwards.
                _LegendModel.RemoveItemsForTarget(data.m_eLegendTargetType);

                _LegendModel.ResetHeaderAndToolBar();
            }

            if (_LegendModel != null)
            {
                if (data.aLegendItemList != null)
                {
                    // Each item carries its own action, and they run in the order add, then
                    // modify, then delete. For example, an Add item and a Delete item for the same
                    // entry in one message leave it removed.
                    _LegendModel.AddRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Add).ToList());
                    data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Modify).ToList().ForEach(x => _LegendModel.UpdateItem(x));
                    data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Delete).ToList().ForEach(x => _LegendModel.RemoveItem(x));
                }

                // A null flag leaves the header visibility unchanged. True shows it and false
                // collapses it, and the two toolbar flags below follow the same rule.
                if (data.m_tsShowLegendHeader.HasValue)
                {
                    if (data.m_tsShowLegendHeader.Value)
                    {
                        _LegendModel.HeaderVisibility = Visibility.Visible;
                    }
                    else
                    {
                        _LegendModel.HeaderVisibility = Visibility.Collapsed;
                    }
                }

                // An empty value or the ignore marker keeps the current text, so this path cannot
                // clear the header.
                if (!SiSStringTemplates.IsIgnore(data.m_sLegendHeader) && !string.IsNullOrEmpty(data.m_sLegendHeader))
                {
                    _LegendModel.HeaderText = data.m_sLegendHeader;
                }

                if (data.m_tsShowPercentileSelection.HasValue)
                {
                    if (data.m_tsShowPercentileSelection.Value)
                    {
                        _LegendModel.ToolBarSelectionItemsVisibility = Visibility.Visible;
                    }
                    else
                    {
                        _LegendModel.ToolBarSelectionItemsVisibility = Visibility.Collapsed;
                    }
                }

                if (data.m_tsShowRefreshButton.HasValue)
                {
                    if (data.m_tsShowRefreshButton.Value)
                    {
                        _LegendModel.RefreshButtonVisibility = Visibility.Visible;
                    }
                    else
                    {
                        _LegendModel.RefreshButtonVisibility = Visibility.Collapsed;
                    }
                }

                // A null list keeps the current items, while any non-null list, even an empty one,
                // replaces them.
                if (data.m_aPercentileSelectionItems != null)
                {
                    _LegendModel.ToolBarSelectionItems = data.m_aPercentileSelectionItems;
                }

                if (!SiSStringTemplates.IsIgnore(data.m_sPercentileSelectedItem) && !string.IsNullOrEmpty(data.m_sPercentileSelectedItem))
                {
                    _LegendModel.ToolBarSelectedItem = data.m_sPercentileSelectedItem;
                }

                // Undefined leaves the image untouched and Hide collapses it. Any other value
                // looks up a resource named after the enum, such as IDI_Legend_ followed by the
                // value's name; if that lookup gives no ImageBrush, the image stays visible with a
                // null source.
                if (data.m_eLegendImage != SiELegendImage.Undefined)
                {
                    if (data.m_eLegendImage == SiELegendImage.Hide)
                    {
                        _LegendModel.ToolBarImageVisibility = Visibility.Collapsed;
                        _LegendModel.ToolBarImageSource = null;
                    }
                    else
                    {
                        _LegendModel.ToolBarImageVisibility = Visibility.Visible;
                        _LegendModel.ToolBarImageSource = Application.Current.TryFindResource($"IDI_Legend_{data.m_eLegendImage}") as ImageBrush;
                    }
                }
            }
        }
    }
}
