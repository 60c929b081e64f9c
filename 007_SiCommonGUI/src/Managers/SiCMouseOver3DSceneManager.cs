/*
 * Holds one shared flag telling whether the mouse is over the 3D scene, so separate parts of the
 * UI can set and watch it through Instance. Setting the flag raises PropertyChanged only when the
 * value really changes.
 */
using System.ComponentModel;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton Class
    /// </summary>
    public class SiCMouseOver3DSceneManager : INotifyPropertyChanged
    {
        private bool isMouseOver3DScene;

        private static readonly SiCMouseOver3DSceneManager instance = new SiCMouseOver3DSceneManager();

        public static SiCMouseOver3DSceneManager Instance
        {
            get
            {
                return instance;
            }
        }
        private SiCMouseOver3DSceneManager()
        {

        }

        public bool IsMouseOver3DScene
        {
            get
            {
                return this.isMouseOver3DScene;
            }
            set
            {
                // Comparing first keeps bindings quiet on repeated writes: setting true twice in a
                // row raises one notification, not two.
                if (IsMouseOver3DScene != value)
                {
                    this.isMouseOver3DScene = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsMouseOver3DScene"));
                }
            }
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The local copy keeps the null check and the call on the same delegate even if
            // subscribers change in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
        #endregion
    }
}
