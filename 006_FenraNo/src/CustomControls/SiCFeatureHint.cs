/*
 * Feature hint control made of dependency properties for its style, plus wiring to the shared
 * SiCFeatureHintManager instance. The constructor gives each hint its own empty guide list, its
 * own popup and a close command. It then ties registration to the visual tree: Loaded adds the
 * hint to the manager's list and Unloaded removes it, so the manager can open or close it by ID
 * only while it is loaded. A close made with the hint's own command goes through the manager,
 * which shuts the popup and then raises CloseFeatureHint with the hint as sender.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenraNo.Commands;
using VelleVan.Consts;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A hint on a feature of the GUI, shown in its popup. It registers with the feature hint
    /// manager while it is loaded, so the core can open it by its ID; its close command tells the
    /// manager that the user closed it.
    /// </summary>
    public class SiCFeatureHint : Control
    {
        /// <summary>
        /// The manager first looks for an exact match on this ID, then for the first listed hint
        /// whose ID starts with the asked ID plus an underscore. Asking for Search finds a hint
        /// with ID Search_2 only when no hint has ID Search.
        /// </summary>
        public static readonly DependencyProperty IDProperty =
            DependencyProperty.Register("ID", typeof(string), typeof(SiCFeatureHint), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(SiEFeatureHintType), typeof(SiCFeatureHint), new PropertyMetadata(default(SiEFeatureHintType)));

        public static readonly DependencyProperty VariantIDProperty =
            DependencyProperty.Register("VariantID", typeof(string), typeof(SiCFeatureHint), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Starts true, so a hint is closable unless it opts out.
        /// </summary>
        public static readonly DependencyProperty IsClosableProperty =
            DependencyProperty.Register("IsClosable", typeof(bool), typeof(SiCFeatureHint), new PropertyMetadata(true));

        public static readonly DependencyProperty IsCollapsedProperty =
            DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(SiCFeatureHint), new PropertyMetadata(false));

        /// <summary>
        /// Read through the manager's IsDecoupled(id), which answers false when no loaded hint
        /// matches the ID.
        /// </summary>
        public static readonly DependencyProperty IsDecoupledProperty =
            DependencyProperty.Register("IsDecoupled", typeof(bool), typeof(SiCFeatureHint), new PropertyMetadata(false));

        /// <summary>
        /// Both step counters start at 0; nothing in this class keeps the current step within the
        /// total.
        /// </summary>
        public static readonly DependencyProperty CurrentFeatureHintStepProperty =
            DependencyProperty.Register("CurrentFeatureHintStep", typeof(int), typeof(SiCFeatureHint), new PropertyMetadata(0));

        public static readonly DependencyProperty TotalFeatureHintStepsProperty =
            DependencyProperty.Register("TotalFeatureHintSteps", typeof(int), typeof(SiCFeatureHint), new PropertyMetadata(0));

        public static readonly DependencyProperty InsufficientGuideIDsProperty =
            DependencyProperty.Register("InsufficientGuideIDs", typeof(List<string>), typeof(SiCFeatureHint), new PropertyMetadata(null));

        /// <summary>
        /// HasButton, FeatureHintButtonCommand and FeatureHintButtonText describe an extra button;
        /// by default there is none, with a null command and empty text.
        /// </summary>
        public static readonly DependencyProperty HasButtonProperty =
            DependencyProperty.Register("HasButton", typeof(bool), typeof(SiCFeatureHint), new PropertyMetadata(false));

        public static readonly DependencyProperty FeatureHintButtonCommandProperty =
            DependencyProperty.Register("FeatureHintButtonCommand", typeof(ICommand), typeof(SiCFeatureHint), new PropertyMetadata(null));

        public static readonly DependencyProperty FeatureHintButtonTextProperty =
            DependencyProperty.Register("FeatureHintButtonText", typeof(string), typeof(SiCFeatureHint), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PopupProperty =
            DependencyProperty.Register("Popup", typeof(SiCFeatureHintPopup), typeof(SiCFeatureHint), new PropertyMetadata(null));

        static SiCFeatureHint()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFeatureHint), new FrameworkPropertyMetadata(typeof(SiCFeatureHint)));
        }

        public SiCFeatureHint()
        {
            // Set here rather than as the metadata default, because a reference-type default would
            // be one list shared by every hint.
            InsufficientGuideIDs = new List<string>();
            // The manager reads Popup.IsOpen and Popup.IsActive on every registered hint, so Popup
            // has to stay non-null while the hint is loaded.
            Popup = new SiCFeatureHintPopup();
            // The command parameter is ignored. Unlike the manager's CloseHint and
            // CloseAllVisibleHints, this path also raises CloseFeatureHint, so listeners hear only
            // of closes made through this command.
            CloseCommand = new SiCRelayCommand(o => SiCFeatureHintManager.Instance.OnCloseFeatureHint(this));
            // Loaded can fire again after the hint is unloaded and put back in the tree; Register
            // skips a hint already listed, so it is never listed twice.
            Loaded += (s, e) => SiCFeatureHintManager.Instance.Register(this);
            // Once unloaded, OpenHint with this hint's ID returns null and raises nothing, unless
            // another loaded hint matches.
            Unloaded += (s, e) => SiCFeatureHintManager.Instance.Unregister(this);
        }

        public string ID
        {
            get { return (string)GetValue(IDProperty); }
            set { SetValue(IDProperty, value); }
        }

        public SiEFeatureHintType Type
        {
            get { return (SiEFeatureHintType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public string VariantID
        {
            get { return (string)GetValue(VariantIDProperty); }
            set { SetValue(VariantIDProperty, value); }
        }

        public bool IsClosable
        {
            get { return (bool)GetValue(IsClosableProperty); }
            set { SetValue(IsClosableProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        /// <summary>
        /// A decoupled hint is shown whatever the user's hint settings are.
        /// </summary>
        public bool IsDecoupled
        {
            get { return (bool)GetValue(IsDecoupledProperty); }
            set { SetValue(IsDecoupledProperty, value); }
        }

        public int CurrentFeatureHintStep
        {
            get { return (int)GetValue(CurrentFeatureHintStepProperty); }
            set { SetValue(CurrentFeatureHintStepProperty, value); }
        }

        public int TotalFeatureHintSteps
        {
            get { return (int)GetValue(TotalFeatureHintStepsProperty); }
            set { SetValue(TotalFeatureHintStepsProperty, value); }
        }

        /// <summary>
        /// The guides this hint belongs to that the current case cannot run.
        /// </summary>
        public List<string> InsufficientGuideIDs
        {
            get { return (List<string>)GetValue(InsufficientGuideIDsProperty); }
            set { SetValue(InsufficientGuideIDsProperty, value); }
        }

        public bool HasButton
        {
            get { return (bool)GetValue(HasButtonProperty); }
            set { SetValue(HasButtonProperty, value); }
        }

        public ICommand FeatureHintButtonCommand
        {
            get { return (ICommand)GetValue(FeatureHintButtonCommandProperty); }
            set { SetValue(FeatureHintButtonCommandProperty, value); }
        }

        public string FeatureHintButtonText
        {
            get { return (string)GetValue(FeatureHintButtonTextProperty); }
            set { SetValue(FeatureHintButtonTextProperty, value); }
        }

        public SiCFeatureHintPopup Popup
        {
            get { return (SiCFeatureHintPopup)GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }

        /// <summary>
        /// The close button of the hint.
        /// </summary>
        public ICommand CloseCommand { get; private set; }
    }
}
