/*
 * A button used as a context bar entry. It carries icon, text, type and sort values that
 * SiCContextBar reads to sort items and place them left, center or right, and to build its reduced
 * copies. On click it can invert its color and raise StartHighlight, which the bar handles by
 * showing its highlight panel for a second.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Klasse für die Einträge des SiCContextBarContainer
    /// </summary>
    public class SiCContextBarItem : Button
    {
        #region FIELDS
        public static readonly DependencyProperty OnlyIconProperty = 
            DependencyProperty.Register("OnlyIcon", typeof(bool), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ContentGeometryProperty =
            DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCContextBarItem));

        /// <summary>
        /// Defaults to Custom, which has enum value 0 and so sorts first in the bar's center views.
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty =
            DependencyProperty.Register("ItemType", typeof(SiEContextBarItemType), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(SiEContextBarItemType.Custom));

        public static readonly DependencyProperty IconTextProperty =
            DependencyProperty.Register(nameof(IconText), typeof(string), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsColorInvertedProperty =
            DependencyProperty.Register(nameof(IsColorInverted), typeof(bool), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Backing field of a plain CLR property, not a dependency property, so it cannot be the
        /// target of a binding or a style setter.
        /// </summary>
        private bool _isHighlightOnClick;

        /// <summary>
        /// Second sort key in the bar's center views after ItemType. Its default of 0 applies to
        /// every item that does not set it, including the bar's reduced copies.
        /// </summary>
        public static readonly DependencyProperty SortIndexProperty = DependencyProperty.Register(nameof(SortIndex), typeof(int), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty IsShrinkedProperty = DependencyProperty.Register(nameof(IsShrinked), typeof(bool), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(false));
        #endregion //FIELDS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Der OnlyIcon Dependency Property.
        /// </summary>
        public bool OnlyIcon
        {
            get
            {
                return (bool)GetValue(OnlyIconProperty);
            }
            set
            {
                SetValue(OnlyIconProperty, value);
            }
        }

        /// <summary>
        /// Der ContentGeometry Dependency Property.
        /// </summary>
        public Geometry ContentGeometry
        {
            get
            {
                return (Geometry)GetValue(ContentGeometryProperty);
            }
            set
            {
                SetValue(ContentGeometryProperty, value);
            }
        }

        /// <summary>
        /// Whether the item shows a hint, and its text.
        /// </summary>
        public static readonly DependencyProperty HasHintProperty =
            DependencyProperty.Register(nameof(HasHint), typeof(bool), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(false));

        public bool HasHint
        {
            get { return (bool)GetValue(HasHintProperty); }
            set { SetValue(HasHintProperty, value); }
        }

        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register(nameof(HintText), typeof(string), typeof(SiCContextBarItem), new FrameworkPropertyMetadata(null));

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public SiEContextBarItemType ItemType
        {
            get
            {
                return (SiEContextBarItemType)GetValue(ItemTypeProperty);
            }
            set
            {
                SetValue(ItemTypeProperty, value);
            }
        }

        /// <summary>
        /// The IconText Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Der Text nebem dem Icon")]
        public string IconText
        {
            get { return (string)GetValue(IconTextProperty); }
            set { SetValue(IconTextProperty, value); }
        }

        /// <summary>
        /// The IsColorInverted Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Wenn true, wird die Farbe invertiert.")]
        public bool IsColorInverted
        {
            get { return (bool)GetValue(IsColorInvertedProperty); }
            set { SetValue(IsColorInvertedProperty, value); }
        }

        /// <summary>
        /// Gibt an, ob das Item sich beim klicken selbst anzeigt.
        /// </summary>
        public bool IsHighlightOnClick
        {
            get { return _isHighlightOnClick; }
            set { _isHighlightOnClick = value; }
        }

        public int SortIndex
        {
            get
            {
                return (int)GetValue(SortIndexProperty);
            }
            set
            {
                SetValue(SortIndexProperty, value);
            }
        }

        /// <summary>
        /// The IsShrinked Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Gibt an, ob das Item in der Kompaktansicht dargestellt werden soll.")]
        public bool IsShrinked
        {
            get
            {
                return (bool)GetValue(IsShrinkedProperty);
            }
            set
            {
                SetValue(IsShrinkedProperty, value);
            }
        }
        #endregion //PUBLIC PROPERTIES

        #region ADDED EVENTS
        public event EventHandler StartHighlight;
        #endregion  //ADDED EVENTS

        #region CONSTRUCTORS

        /// <summary>
        /// The static constructor for this custom control.
        /// </summary>
        static SiCContextBarItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCContextBarItem),
                new FrameworkPropertyMetadata(typeof(SiCContextBarItem)));
        }
        #endregion //CONSTRUCTORS

        #region API EVENTHANDLER

        /// <summary>
        /// The base click runs first, so Click and any Command fire before the highlight. Nothing
        /// in this class sets IsColorInverted back to false once a click has inverted it.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            if (IsHighlightOnClick)
            {
                SetCurrentValue(IsColorInvertedProperty, true);
                OnStartHighlight();
            }
        }

        #endregion //API EVENTHANDLER

        #region PUBLIC METHODS
        /// <summary>
        /// Public so callers can trigger the bar's highlight without a click and without inverting
        /// the color. With no subscribers, nothing happens.
        /// </summary>
        public void OnStartHighlight()
        {
            if (StartHighlight != null)
            {
                StartHighlight(this, EventArgs.Empty);
            }
        }

        #endregion //PUBLIC METHODS

        #region Nested declarations.


        /// <summary>
        /// Die Typen der ContextBarItems.
        /// </summary>
        public enum SiEContextBarItemType
        {
            Custom,
            Back,
            Positive,
            TrashCan,
            /// <summary>
            /// Soll nicht mehr verwendet werden, sondern einfach das Custom-Item mit (Close-) GeometryEinsetzen.
            /// </summary>
            Negative,
            /// <summary>
            /// Back and Next are the only types the bar's left and right views accept; every other
            /// type goes to the center view.
            /// </summary>
            Next,
            NextWithLabel,
            Copy,
            Move,
            AreaCopy,
            AreaMove,
            SilentRed,
            eCBI_ResetButton,
            eCBI_Transparent,
            // Names other callers give the types above.
            Ok = Positive,
            Cancel = Negative,
            eCBI_ApplyButton = Positive,
            eCBI_CancelButton = Negative,
            eCBI_BackButton = Back,
            eCBI_NextButton = Next,
            eCBI_CopyButton = Copy,
            eCBI_MoveButton = Move
        }
        #endregion //NESTED DECLARATIONS
    }
}
