/*
 * Toggle button for a whole jaw. A click with either mouse button sends a selection-list message
 * for the oral selection target, carrying the Jaw value as both start and stop tooth. Product
 * starts as CEREC_AC_MCX and is replaced with the running product from the application information
 * manager when the template is applied. Clicks are detected with the same over-and-pressed flag
 * pair used by the intermediate button.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SystemInformationController = SiCommonGUI.Managers.SiCApplicationInformationManager;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
    public class SiCJawButton : ToggleButton
    {
        /// <summary>
        /// This registration gives no metadata, so Jaw holds the enum's default value until a style
        /// or binding sets it.
        /// </summary>
        public static readonly DependencyProperty JawProperty = DependencyProperty.Register("Jaw", typeof(SiEVirtualToothNo),typeof(SiCJawButton));
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register("Product", typeof(EProduct), typeof(SiCJawButton), new PropertyMetadata(EProduct.CEREC_AC_MCX));

        private bool mIsMouseButtonDown = false;
        private bool mIsMouseOverButton = false;

        static SiCJawButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCJawButton), new FrameworkPropertyMetadata(typeof(SiCJawButton)));
        }

        public override void OnApplyTemplate()
        {
            // Runs on every template application, so Product follows the manager's value at that
            // moment.
            Product = SystemInformationController.Instance.ProductInfo.eProduct;
        }

        private void OnClick(bool leftMouseButton)
        {
            // A jaw click is sent as a list-end press whose start and stop are the same number.
            // The mouse button that was used decides between eLeftResponse and eRightResponse.
            SiCSelectionListManager.Instance.Send(new SiSMessageWFASelectionListData()
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eOralTHK),
                selectionClickType = SiESelectionClickType.eListEndPressed,
                m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo()
                {
                    m_nStartTooth = (int)Jaw,
                    m_nStopTooth = (int)Jaw,
                    m_eResponseType = leftMouseButton ? SiEResponseType.eLeftResponse : SiEResponseType.eRightResponse
                }
            });
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            mIsMouseOverButton = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            mIsMouseOverButton = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if ((mIsMouseOverButton == true) && (mIsMouseButtonDown == false))
            {
                mIsMouseButtonDown = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if ((mIsMouseButtonDown == true) && (mIsMouseOverButton == true))
            {
                // ChangedButton is Left here, so OnClick receives true.
                OnClick(e.ChangedButton.Equals(MouseButton.Left));
            }

            mIsMouseButtonDown = false;
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if ((mIsMouseOverButton == true) && (mIsMouseButtonDown == false))
            {
                mIsMouseButtonDown = true;
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            if ((mIsMouseButtonDown == true) && (mIsMouseOverButton == true))
            {
                // ChangedButton is Right here, so OnClick receives false. Because the flag is
                // shared, a left press followed by a right release also sends a right response.
                OnClick(e.ChangedButton.Equals(MouseButton.Left));
            }

            mIsMouseButtonDown = false;
        }

        public SiEVirtualToothNo Jaw
        {
            get
            {
                return (SiEVirtualToothNo)GetValue(JawProperty);
            }
            set
            {
                SetValue(JawProperty, value);
            }
        }

        public EProduct Product
        {
            get
            {
                return (EProduct)GetValue(ProductProperty);
            }
            set
            {
                SetValue(ProductProperty, value);
            }
        }
    }
}
