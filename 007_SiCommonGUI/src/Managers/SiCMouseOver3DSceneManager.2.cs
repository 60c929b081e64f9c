using System.ComponentModel;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Manager class tracking whether the mouse is over the 3D scene
    /// </summary>
    public class SiCMouseOver3DSceneManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Created eagerly with the class, so every caller shares one instance and the hover state
        /// is global to the application.
        /// </summary>
        private static readonly SiCMouseOver3DSceneManager instance = new SiCMouseOver3DSceneManager();

        /// <summary>
        /// Singleton like access to the manager
        /// </summary>
        public static SiCMouseOver3DSceneManager Instance { get { return instance; } }

        private SiCMouseOver3DSceneManager()
        {
        }

        private bool isMouseOver3DScene;

        /// <summary>
        /// Property indicates MouseHover over 3D Scene
        /// </summary>
        public bool IsMouseOver3DScene
        {
            get { return isMouseOver3DScene; }
            set
            {
                // Raises the event only on an actual change, so repeated hover updates with the
                // same value cause no rebinding.
                if (IsMouseOver3DScene != value)
                {
                    isMouseOver3DScene = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsMouseOver3DScene"));
                }
            }
        }

        /// <summary>
        /// OnPropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged event handler
        /// </summary>
        /// <param name="e">The property changed event arguments</param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
