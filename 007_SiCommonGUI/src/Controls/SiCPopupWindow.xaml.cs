/*
 * Shows a dialog in a popup window and converts between that window and a SiSDialogInfo message in
 * both directions. The constructor creates the SiCDialogContent from an ID and picks margins by
 * control style. Update pushes an incoming info into the content, sets the title and maps the
 * requested corner onto WindowPosition. PrepareResponseData builds a reply from the ID property,
 * the content's state and the current corner, then lets the content's data context add its own
 * fields.
 */
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.SidePanel;
using SiCommonGUI.ViewModel.StateMachine;
using FenraNo;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Interaction logic for SiCPopupWindow.xaml
    /// </summary>
    public partial class SiCPopupWindow
    {
        /// <summary>
        /// Defaults to an empty string; PrepareResponseData copies this value into m_sID, while the
        /// constructor's ID argument goes only to the dialog content.
        /// </summary>
        public static readonly DependencyProperty IDProperty = DependencyProperty.Register(nameof(ID),
                                                                   typeof(string),
                                                                   typeof(SiCPopupWindow),
                                                                   new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="WindowPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WindowPositionProperty = DependencyProperty.Register(
            nameof(WindowPosition),
            typeof (SiECorner),
            typeof (SiCPopupWindow),
            new FrameworkPropertyMetadata(SiECorner.LowerRight));

        /// <summary>
        /// Identifies the <see cref="Popup"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PopupProperty = DependencyProperty.Register(nameof(Popup),
            typeof (SiCDialogContent),
            typeof (SiCPopupWindow),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="WindowMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WindowMarginProperty = DependencyProperty.Register(
            nameof(WindowMargin),
            typeof (Thickness),
            typeof (SiCPopupWindow),
            new FrameworkPropertyMetadata(new Thickness(20)));

        #region Properties
        /// <summary>
        /// Sets or retrieves the id.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ID")]
        public string ID
        {
            get { return (string) GetValue(IDProperty); }
            set { SetValue(IDProperty, value); }
        }

        /// <summary>
        /// Sets or retrieves the position of the window.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ecke des Hauptfensters, in welchem das Popup auftaucht")]
        public SiECorner WindowPosition
        {
            get { return (SiECorner)GetValue(WindowPositionProperty); }
            set { SetValue(WindowPositionProperty, value); }
        }

        /// <summary>
        /// Sets or retrieves the dialog associated to the window.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der Hauptteil des Popup")]
        public SiCDialogContent Popup
        {
            get { return (SiCDialogContent) GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }
        
        /// <summary>
        /// Sets or retrieves the distance of the window to the edge of the application.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Abstand des Fensters zum Seitenrand der Anwendung")]
        public Thickness WindowMargin
        {
            get { return (Thickness) GetValue(WindowMarginProperty); }
            set { SetValue(WindowMarginProperty, value); }
        }



        #endregion

        /// <summary>
        /// Constructor. Setup member variables.
        /// </summary>
        public SiCPopupWindow(string ID, bool isSidePanelsHidden) : base(isSidePanelsHidden)
        {
            InitializeComponent();
            // The content is created before any other step, so Update and PrepareResponseData find
            // it set unless Popup is replaced later.
            this.Popup = new SiCDialogContent(ID);
            
            // Overrides the metadata default of 20 on every side: ControlStyle2 gives 180 at top
            // and bottom, other styles 200 at top and 130 at bottom, with 20 left and right in
            // both.
            if (SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.ControlStyle2)
            {
                WindowMargin = new Thickness(20, 180, 20, 180);
            }
            else
            {
                WindowMargin = new Thickness(20, 200, 20, 130);
            }
        }

        /// <summary>
        /// Forwards the info to the content first, then derives the title and the corner from the
        /// same info; calling it again with new info overwrites both.
        /// </summary>
        public void Update(SiSDialogInfo info)
        {
            if (Popup != null)
            {
                Popup.Update(info);
            }

            // For Normal and InfoWithoutCheckbox a missing or ignore-marked header leaves the
            // current title untouched, while every other dialog type always gets a title, falling
            // back to a resource text.
            if (info.m_eDialogType == SiEDialogType.Normal || info.m_eDialogType == SiEDialogType.InfoWithoutCheckbox)
            {
                if (info.m_sHeader != null && !SiSStringTemplates.IsIgnore(info.m_sHeader))
                {
                    this.Title = info.m_sHeader;
                }
            }
            else
            {
                string title = info.m_sHeader;

                // Get title text if none has been provided
                if (title == null || SiSStringTemplates.IsIgnore(title))
                {
                    // Looks up the fallback title from the template and the dialog type, passing
                    // an empty string as the last argument.
                    title = SiCSidePanelHelper.GetApplicationStringResource("IDS_Dialog_{0}", info.m_eDialogType, string.Empty);
                }

                if (SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.ControlStyle2)
                {
                    // Runs after the fallback, so in ControlStyle2 a resource title is upper-cased
                    // as well as a supplied header.
                    title = title.ToUpper();
                }

                this.Title = title;
            }

            // Maps the message's corner enum onto the control's corner enum; a value outside these
            // four cases leaves WindowPosition as it was.
            switch (info.m_ePopupCorner)
            {
                case SiEPopupCorner.UpperLeft:
                    WindowPosition = SiECorner.UpperLeft;
                    break;
                case SiEPopupCorner.UpperRight:
                    WindowPosition = SiECorner.UpperRight;
                    break;
                case SiEPopupCorner.LowerLeft:
                    WindowPosition = SiECorner.LowerLeft;
                    break;
                case SiEPopupCorner.LowerRight:
                    WindowPosition = SiECorner.LowerRight;
                    break;
            }
        }

        /// <summary>
        /// Builds a fresh reply on each call rather than reusing the info given to Update, so only
        /// the fields set here or by the data context carry data.
        /// </summary>
        public SiSDialogInfo PrepareResponseData()
        {
            SiSDialogInfo responseData = new SiSDialogInfo();
            responseData.m_sID = ID;
            responseData.m_tsRememberAnswer = Popup.RememberAnswer;
            responseData.m_eDialogType = Popup.DialogType;
            // Marks the reply as a SetDialogInfo message regardless of dialog type.
            responseData.eMsgAction = SiEMessageAction.SetDialogInfo;

            // Reverse of the mapping in Update; a WindowPosition outside the four cases leaves
            // m_ePopupCorner at its default.
            switch (WindowPosition)
            {
                case SiECorner.UpperLeft:
                    responseData.m_ePopupCorner = SiEPopupCorner.UpperLeft;
                    break;
                case SiECorner.UpperRight:
                    responseData.m_ePopupCorner = SiEPopupCorner.UpperRight;
                    break;
                case SiECorner.LowerLeft:
                    responseData.m_ePopupCorner = SiEPopupCorner.LowerLeft;
                    break;
                case SiECorner.LowerRight:
                    responseData.m_ePopupCorner = SiEPopupCorner.LowerRight;
                    break;
            }

            // Only a data context implementing the container interface adds fields; it gets the
            // reply by ref, so it can change or replace the value returned.
            if (Popup.DataContext is SiIMessageDataContainer<SiSDialogInfo>)
            {
                ((SiIMessageDataContainer<SiSDialogInfo>)Popup.DataContext).FillResponseData(ref responseData);
            }

            return responseData;
        }
    }
}
