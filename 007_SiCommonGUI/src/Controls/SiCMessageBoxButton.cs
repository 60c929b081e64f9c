/*
 * A message box button that holds an EMessageBoxResult in a dependency property, which defaults to
 * Ok. When it is clicked and no Command is bound, it raises
 * SiCMessageBoxControl.MessageBoxButtonClickEvent with itself as source, so a handler can read
 * which result was chosen.
 */
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using FenraNo.CustomControls;



namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Stellt einen Button für eine MessageBox dar.
    /// </summary>
    public class SiCMessageBoxButton : SiCButton
    {
        #region ResultProperty

        /// <summary>
        /// DependencyProperty für <see cref="Result"/>
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(EMessageBoxResult), typeof(SiCMessageBoxButton),
                                        new FrameworkPropertyMetadata(EMessageBoxResult.Ok));
        
        /// <summary>
        /// Result des Buttons.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Result des Buttons.")]
        public EMessageBoxResult Result
        {
            // If Result was never set, this returns Ok, the default registered in the property
            // metadata.
            get { return (EMessageBoxResult)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
        #endregion

        protected override void OnClick()
        {
            base.OnClick();

            // A bound Command handles the click on its own, so the routed event is raised only
            // when Command is null.
            if (Command == null)
            {
                //Event auslösen mit Button als Sender
                RoutedEventArgs newEventArgs = new RoutedEventArgs(SiCMessageBoxControl.MessageBoxButtonClickEvent, this);

                // Handlers get this button as the event's Source and can read its Result from it.
                RaiseEvent(newEventArgs);
            }
        }

    }
}
