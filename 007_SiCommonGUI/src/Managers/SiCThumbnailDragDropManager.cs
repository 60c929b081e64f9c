/*
 * Exposes a read-only dependency property, DragAndDrop, that follows the GUI editor design-mode
 * value sent over the API message system, so the UI can bind to it. Constructing the element
 * registers a message handler, and matching set-value messages update the property. Its value
 * stays true until such a message arrives. Instance creates the shared object on first access.
 */
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Managers
{
    public class SiCThumbnailDragDropManager : FrameworkElement
    {
        private static SiCThumbnailDragDropManager instance;
        public static SiCThumbnailDragDropManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }
        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCThumbnailDragDropManager();
            }
        }

        /// <summary>
        /// The key stays private so only this class can write the value, while bindings read the
        /// public DragAndDropProperty; the metadata makes true the default.
        /// </summary>
        private static readonly DependencyPropertyKey DragAndDropPropertyKey = DependencyProperty.RegisterReadOnly
            (
            "DragAndDrop", typeof(bool), typeof(SiCThumbnailDragDropManager),
            new PropertyMetadata(true)
            );
        public static readonly DependencyProperty DragAndDropProperty = DragAndDropPropertyKey.DependencyProperty;

        public bool DragAndDrop
        {
            get { return (bool)GetValue(DragAndDropPropertyKey.DependencyProperty); }
            private set { SetValue(DragAndDropPropertyKey, value); }
        }
        public SiCThumbnailDragDropManager()
        {
            // Each constructed object registers its own handler, so every instance receives these
            // messages.
            RegisterMessages();
        }

        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Register(new SiCAPIMessageHandler<SCAISetValueMsgData>.MsgDelegate(OnMessageArrived));
        }
        private void OnMessageArrived(SCAISetValueMsgData data)
        {
            // Messages for other data objects, or whose data type is not 4u, are ignored and leave
            // the current value unchanged.
            if (data.eDataObject.Equals(ECAIValueDataObject.GUIEditorDesignMode) && data.ValueData.uiDataTypes.Equals(4u))
            {
                DragAndDrop = data.ValueData.bVal;
            }
        }

    }
}
