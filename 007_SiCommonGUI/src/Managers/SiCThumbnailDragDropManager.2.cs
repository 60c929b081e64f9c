/*
 * Exposes a read-only boolean dependency property, defaulting to true, that follows a value sent
 * through the API message manager. Constructing the manager registers OnMessageArrived with the
 * handler for SiCAPIMessageGUICAISetValueLevel3, and each matching message sets DragAndDrop so
 * bindings see the change. Instance creates one manager on first use, but the constructor is
 * public, so each further instance registers its own handler as well.
 */
using Newtonsoft.Json.Linq;
using VelleVan;
using VelleVan.Consts;
using System.Windows;

namespace SiCommonGUI.Managers
{
    /// <summary>
    ///  Manager for drag and drop de/activation
    /// </summary>
    public class SiCThumbnailDragDropManager : FrameworkElement
    {
        static SiCThumbnailDragDropManager instance = null;

        /// <summary>
        /// Singleton like access to the manager
        /// </summary>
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
        /// RegisterReadOnly keeps the key private, so only this class can set the value; other code
        /// can only read DragAndDrop or DragAndDropProperty.
        /// </summary>
        private static readonly DependencyPropertyKey DragAndDropPropertyKey =
            DependencyProperty.RegisterReadOnly("DragAndDrop", typeof(bool),
                typeof(SiCThumbnailDragDropManager), new PropertyMetadata(true));

        // Bind to image thumbnails .visibility
        public static readonly DependencyProperty DragAndDropProperty = DragAndDropPropertyKey.DependencyProperty;

        public bool DragAndDrop
        {
            get { return (bool)GetValue(SiCThumbnailDragDropManager.DragAndDropPropertyKey.DependencyProperty); }
            private set { SetValue(SiCThumbnailDragDropManager.DragAndDropPropertyKey, value); }
        }

        public SiCThumbnailDragDropManager()
        {
            RegisterMessages();
        }

        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Register(new SiCAPIMessageHandler<SiSCAISetValueMsgData>.MsgDelegate(OnMessageArrived));
        }

        private void OnMessageArrived(SiSCAISetValueMsgData data)
        {
            // Only messages for CAI_VDO_DBS_INTERNAL whose type flags equal exactly BooleanVal
            // update the property; a flag value that combines BooleanVal with other bits does not
            // match and is dropped.
            if (data.eDataObject.Equals(ECAIValueDataObject.CAI_VDO_DBS_INTERNAL) && data.ValueData.uiDataTypes.Equals((uint)ECAIValueDataTypeFlags.BooleanVal) )
            {
                DragAndDrop = data.ValueData.bVal;
            }
        }
    }
}
