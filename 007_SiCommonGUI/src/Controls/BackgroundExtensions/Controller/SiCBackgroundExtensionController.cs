/*
 * A singleton that collects "wishes" about the window's bottom extension from any number of
 * authors and turns them into calls on SiCUITransformationManager. Each SetWish or RemoveWish call
 * re-evaluates every stored wish, and the strongest one decides whether the bottom extension
 * opens, closes or stays as it is. A class-wide command binding lets any button toggle the
 * extension, and that toggle records the user's choice. Arrow tracks the manager's mode-change
 * events for binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.BackgroundExtensions.Controller
{
    /// <summary>
    ///     Control to handle all parts for background extensions.
    /// </summary>
    public class SiCBackgroundExtensionController : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Arrow.
        /// </summary>
        private SiETransformationButtonArrow arrow;
        private static readonly RoutedUICommand bottomTransformationCommand;
        /// <summary>
        /// This mode is applied to the bottom transformation whenever at least one wish exists;
        /// with no wishes the mode is Disabled.
        /// </summary>
        public SiCUITransformationManager.SiETransformationMode BottomDefaultMode { get; set; } =
            SiCUITransformationManager.SiETransformationMode.Automatic;
        /// <summary>
        /// Holds one wish per author, keyed by the author object's equality. Setting the same
        /// author twice replaces its earlier wish.
        /// </summary>
        private readonly Dictionary<object, SiEBackgroundExtensionBottomWish> wishlist =
            new Dictionary<object, SiEBackgroundExtensionBottomWish>();

        /// <summary>
        /// A null author throws ArgumentNullException from the dictionary lookup. Every call
        /// re-evaluates, even when the wish is unchanged.
        /// </summary>
        public void SetWish(object author, SiEBackgroundExtensionBottomWish wish)
        {
            if (!wishlist.ContainsKey(author))
            {
                wishlist.Add(author, wish);
            }
            else
            {
                wishlist[author] = wish;
            }

            EvaluateWishlist();
        }

        /// <summary>
        /// Removing an author that is not stored still triggers a re-evaluation.
        /// </summary>
        public void RemoveWish(object author)
        {
            if (wishlist.ContainsKey(author))
            {
                wishlist.Remove(author);
            }

            EvaluateWishlist();
        }

        private void EvaluateWishlist()
        {
            // With no wishes left, the extension is closed and the bottom mode is disabled,
            // whatever BottomDefaultMode holds.
            if (wishlist.Count == 0)
            {
                SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, true);
                SiCUITransformationManager.Instance.SetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom, SiCUITransformationManager.SiETransformationMode.Disabled);
            }
            else
            {
                // The wish starts at DoNothing and is raised to the highest enum value present, so
                // a wish that compares below DoNothing can never win. If the only wish is
                // DoNothing, the mode is reset but the open state is left untouched.
                SiEBackgroundExtensionBottomWish wish = SiEBackgroundExtensionBottomWish.DoNothing;
                foreach (KeyValuePair<object, SiEBackgroundExtensionBottomWish> item in wishlist)
                {
                    if (wish < item.Value)
                    {
                        wish = item.Value;
                    }
                }

                // The mode is set before the theme check, so it still applies when the method
                // returns early.
                SiCUITransformationManager.Instance.SetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom, BottomDefaultMode);
                // In the SkyBlue style, once the user has closed the extension with the command,
                // wishes can no longer open or close it.
                if (FenraNo.SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.SkyBlue &&
                    SiCUITransformationManager.Instance.IsUserEnabledBottomExtension == false)
                {
                    return;
                }

                switch (wish)
                {
                    case SiEBackgroundExtensionBottomWish.Close:
                        {
                            SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, true);
                            break;
                        }
                    case SiEBackgroundExtensionBottomWish.Open:
                        {
                            SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Bottom, true);
                            break;
                        }

                    case SiEBackgroundExtensionBottomWish.DoNothing:
                        {
                            break;
                        }
                    default:
                        // Reached only for a value outside the three named members.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #region Singleton

        /// <summary>
        /// Private constructor: the single instance subscribes to mode changes once and keeps that
        /// subscription for the application's lifetime.
        /// </summary>
        private SiCBackgroundExtensionController()
        {
            SiCUITransformationManager.Instance.TransformationModeChanged += SiCUITransformationManager_TransformationModeChanged;
        }

        private void SiCUITransformationManager_TransformationModeChanged(object sender, SiCommonGUI.Managers.SiCTransformationModeChangedEventArgs e)
        {
            // A mode event for Bottom with a mode other than Disabled points the arrow Down.
            // Events for any other transformation set it to Up.
            if (e.Trans == SiCUITransformationManager.SiEWindowTransformation.Bottom &&
                SiCUITransformationManager.Instance.GetTransformationMode(
                    SiCUITransformationManager.SiEWindowTransformation.Bottom) != SiCUITransformationManager.SiETransformationMode.Disabled)
            {
                Arrow = SiETransformationButtonArrow.Down;
            }
            else
            {
                Arrow = SiETransformationButtonArrow.Up;
            }
        }

        public SiETransformationButtonArrow Arrow
        {
            get => arrow;
            set
            {
                arrow = value;
                // PropertyChanged is raised on every set, even when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Arrow)));
            }
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so Instance is already
        /// built when the command binding below uses it.
        /// </summary>
        private static readonly SiCBackgroundExtensionController _instance = new SiCBackgroundExtensionController();
        public static SiCBackgroundExtensionController Instance => _instance;

        #endregion Singleton

        #region Commands

        static SiCBackgroundExtensionController()
        {
            bottomTransformationCommand = new RoutedUICommand("Trigger UI Transformation", "BottomTransformationCommand", typeof(SiCBackgroundExtensionController));
            // Registering on ButtonBase makes the binding apply to every button in the
            // application. Its handlers are methods of the singleton instance.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Primitives.ButtonBase),
                new CommandBinding(BottomTransformationCommand, Instance.DoBottomTransformationCommand,
                    Instance.CanDoBottomTransformationCommand));
        }

        private void CanDoBottomTransformationCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            SiCUITransformationManager.SiETransformationMode mode = SiCUITransformationManager.Instance.GetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom);
            // Despite its name, disabled is true when the bottom mode is anything other than
            // Disabled.
            bool disabled = mode != SiCUITransformationManager.SiETransformationMode.Disabled;
            SiCUITransformationManager.SiEWindowTransformation current =
                SiCUITransformationManager.Instance.GetActiveTransformation();
            bool isOpen = current == SiCUITransformationManager.SiEWindowTransformation.Bottom;
            // CanExecute is set only to true here. When the mode is Disabled and the bottom
            // extension is closed, it stays at its default of false.
            if (disabled || isOpen)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Toggles the bottom extension and stores the user's choice in
        /// IsUserEnabledBottomExtension, which EvaluateWishlist checks for the SkyBlue style. Any
        /// other active transformation value is left as it is.
        /// </summary>
        private void DoBottomTransformationCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiCUITransformationManager.SiEWindowTransformation current =
                SiCUITransformationManager.Instance.GetActiveTransformation();
            switch (current)
            {
                case SiCUITransformationManager.SiEWindowTransformation.Bottom:
                    SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, true);
                    SiCUITransformationManager.Instance.IsUserEnabledBottomExtension = false;
                    break;

                case SiCUITransformationManager.SiEWindowTransformation.None:
                case SiCUITransformationManager.SiEWindowTransformation.Top:
                    SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Bottom, true);
                    SiCUITransformationManager.Instance.IsUserEnabledBottomExtension = true;
                    break;
            }
        }

        /// <summary>
        ///     Command to trigger a UI-Transformation.<br />
        ///     Mid level command - should not be called by Intent Clients directly!<br />
        /// </summary>
        public static RoutedUICommand BottomTransformationCommand => bottomTransformationCommand;

        #endregion Commands

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code outside this class can also raise change notifications for the
        /// singleton.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
