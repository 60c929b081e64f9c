/*
 * Draws one tooth of a tooth selector as a button and forwards its clicks to the shared
 * SiCToothSelectorController. Setting ToothNumber binds the DataContext to the controller's Tooths
 * entry for that number, and mouse enter, leave and click handling read or write that DataContext.
 * Whenever the selection state, restoration type, tooth number or IsMouseOver changes,
 * OnPropertyChanged re-runs the coercion callbacks. Those callbacks ignore any value set on the
 * image properties. Instead they build a per-tooth resource key such as IDI_O_Crown21 and look the
 * picture up with TryFindResource. The hint-icon margin is recomputed in the same way from its X
 * and Y position properties.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
   /// <summary>
   /// A button with a very unique appearance that represents a tooth selection.
   /// </summary>
   public class SiCToothButton : System.Windows.Controls.Primitives.ButtonBase
   {
      #region dependency properties
      /// <summary>
      /// Identifies the HasLayerWithRestoration dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty HasLayerWithRestorationrProperty;

      /// <summary>
      /// Identifies the VirtualLayerHintMargin dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty VirtualLayerHintMarginProperty;

      /// <summary>
      /// Identifies the VirtualLayerHintPosX dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty VirtualLayerHintPosXProperty;

      /// <summary>
      /// Identifies the VirtualLayerHintPosY dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty VirtualLayerHintPosYProperty;
      #endregion

      #region fields
      /// <summary>
      /// Indicates if the mouse is down.
      /// </summary>
      private bool isMouseButtonDown = false;

      /// <summary>
      /// Indicates if the mouse is currently over the button.
      /// </summary>
      private bool isMouseOverButton = false;
      #endregion

      #region static constructor
      /// <summary>
      /// Initializes the <see cref="SiCToothButton"/> class.
      /// </summary>
      static SiCToothButton()
      {
         // Registered with a default of false and no callback, so changing it triggers no
         // recomputation in this class.
         SiCToothButton.HasLayerWithRestorationrProperty = System.Windows.DependencyProperty.Register("HasLayerWithRestoration", typeof(bool), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(false));
         // The coercion callback ignores the value passed in and derives the margin from
         // VirtualLayerHintPosX and VirtualLayerHintPosY, so the margin only changes when
         // OnPropertyChanged calls CoerceValue after one of those two properties changes.
         SiCToothButton.VirtualLayerHintMarginProperty = System.Windows.DependencyProperty.Register("VirtualLayerHintMargin", typeof(System.Windows.Thickness), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(new System.Windows.Thickness(0.0), null, new System.Windows.CoerceValueCallback(CoerceVirtualLayerHintMargin)));
         SiCToothButton.VirtualLayerHintPosXProperty = System.Windows.DependencyProperty.Register("VirtualLayerHintPosX", typeof(double), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(0.0));
         SiCToothButton.VirtualLayerHintPosYProperty = System.Windows.DependencyProperty.Register("VirtualLayerHintPosY", typeof(double), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(0.0));

         // The default of -1 stands for no tooth; ToothNumberPropertyChanged only runs when the
         // value changes, so the DataContext binding is created the first time another number is
         // set.
         SiCToothButton.ToothNumberProperty = System.Windows.DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(-1, ToothNumberPropertyChanged));
         SiCToothButton.SelectionStateProperty = System.Windows.DependencyProperty.Register("SelectionState", typeof(Model.SiEToothSelectionState), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(Model.SiEToothSelectionState.Ignore));
         SiCToothButton.ToothRestorationTypeProperty = System.Windows.DependencyProperty.Register("ToothRestorationType", typeof(Model.SiEToothRestorationType), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(Model.SiEToothRestorationType.None));
         // Nothing here binds this property; OnPropertyChanged copies ToothRestorationType into it
         // after the image coercions have run, so during those coercions it still holds the
         // previous type.
         SiCToothButton.LastToothRestorationTypeProperty = System.Windows.DependencyProperty.Register("LastToothRestorationType", typeof(Model.SiEToothRestorationType), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(Model.SiEToothRestorationType.None));

         // All four image properties use a coercion callback that discards the supplied value and
         // returns a picture looked up from the tooth's state, so a value assigned from outside is
         // replaced by the computed image; null means nothing to draw.
         SiCToothButton.MouseOverImageProperty = System.Windows.DependencyProperty.Register("MouseOverImage", typeof(System.Windows.Media.ImageSource), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Media.ImageSource), null, new System.Windows.CoerceValueCallback(MouseOverImageCoerceValue)));
         SiCToothButton.MainImageProperty = System.Windows.DependencyProperty.Register("MainImage", typeof(System.Windows.Media.ImageSource), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Media.ImageSource), null, new System.Windows.CoerceValueCallback(MainImageCoerceValue)));
         SiCToothButton.UnderlayImageProperty = System.Windows.DependencyProperty.Register("UnderlayImage", typeof(System.Windows.Media.ImageSource), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Media.ImageSource), null, new System.Windows.CoerceValueCallback(UnderlayImageCoerceValue)));
         SiCToothButton.BackgroundImageProperty = System.Windows.DependencyProperty.Register("BackgroundImage", typeof(System.Windows.Media.ImageSource), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Media.ImageSource), null, new System.Windows.CoerceValueCallback(BackgroundImageCoerceValue)));

         // This default matches the fallback that BackgroundImageMarginCoerceValue returns for
         // every type except Abutment and FrameworkPontic.
         SiCToothButton.BackgroundImageMarginProperty = System.Windows.DependencyProperty.Register("BackgroundImageMargin", typeof(System.Windows.Thickness), typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(new System.Windows.Thickness(10, 10, -10, -10), null, new System.Windows.CoerceValueCallback(BackgroundImageMarginCoerceValue)));

         // Makes WPF look up the default style, and with it the template that lays out the images,
         // by this type instead of by ButtonBase.
         System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToothButton), new System.Windows.FrameworkPropertyMetadata(typeof(SiCToothButton)));
      }
      #endregion

      #region dependency property accessors
      /// <summary>
      /// Gets or sets a value indicating whether this certain tooth has at least one layer containing a restoration.
      /// </summary>
      [System.ComponentModel.Browsable(true)]
      [System.ComponentModel.Category("Evvovik")]
      [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der festlegt, ob dieser entsprechende Zahn eine Ebene mit einer Restauration vorweisen kann.")]
      public bool HasLayerWithRestoration
      {
         get { return (bool)GetValue(HasLayerWithRestorationrProperty); }
         set { SetValue(HasLayerWithRestorationrProperty, value); }
      }

      /// <summary>
      /// Gets or sets a margin for the virtual layers hint icon.
      /// </summary>
      [System.ComponentModel.Browsable(true)]
      [System.ComponentModel.Category("Evvovik")]
      [System.ComponentModel.Description("Gibt zurück oder setzt eine Margin für das Icon, das als Hinweis für das Vorhandensein von mehreren Ebenen angezeigt wird.")]
      public System.Windows.Thickness VirtualLayerHintMargin
      {
         get { return (System.Windows.Thickness)GetValue(VirtualLayerHintMarginProperty); }
         // The setter is private because the effective value comes from
         // CoerceVirtualLayerHintMargin; callers position the icon through the X and Y properties.
         private set { SetValue(VirtualLayerHintMarginProperty, value); }
      }

      /// <summary>
      /// Turns the signed hint position into a margin that uses one side per axis: a negative X
      /// goes into Left, a positive X goes into Right as its negation, and zero leaves both sides
      /// at 0; Y works the same way with Top and Bottom. For example X = 4 and Y = -3 give Left 0,
      /// Top -3, Right -4, Bottom 0, so every nonzero side ends up negative.
      /// </summary>
      private static object CoerceVirtualLayerHintMargin(System.Windows.DependencyObject d, object baseValue)
      {
         // Reads the positions straight from the object, so the result is only current when
         // OnPropertyChanged re-runs this callback after either position changes.
         double posX = (double)d.GetValue(VirtualLayerHintPosXProperty);
         double posY = (double)d.GetValue(VirtualLayerHintPosYProperty);

         System.Windows.Thickness margin = new System.Windows.Thickness(0);

         // Left
         if (posX < 0)
         {
            margin.Left = posX;
         }
         // Right
         else if (posX > 0)
         {
            margin.Right = -1 * posX;
         }

         // Top
         if (posY < 0)
         {
            margin.Top = posY;
         }
         // Bottom
         else if (posY > 0)
         {
            margin.Bottom = -1 * posY;
         }

         return margin;
      }

      /// <summary>
      /// Gets or sets the x coordinate of the virtual layers hint icon.
      /// </summary>
      [System.ComponentModel.Browsable(true)]
      [System.ComponentModel.Category("Evvovik")]
      [System.ComponentModel.Description("Gibt zurück oder setzt die X-Koordinate der Position des Icon, das als Hinweis für das Vorhandensein von mehreren Ebenen angezeigt wird.")]
      public double VirtualLayerHintPosX
      {
         get { return (double)GetValue(VirtualLayerHintPosXProperty); }
         set { SetValue(VirtualLayerHintPosXProperty, value); }
      }

      /// <summary>
      /// Gets or sets the y coordinate of the virtual layers hint icon.
      /// </summary>
      [System.ComponentModel.Browsable(true)]
      [System.ComponentModel.Category("Evvovik")]
      [System.ComponentModel.Description("Gibt zurück oder setzt die Y-Koordinate der Position des Icon, das als Hinweis für das Vorhandensein von mehreren Ebenen angezeigt wird.")]
      public double VirtualLayerHintPosY
      {
         get { return (double)GetValue(VirtualLayerHintPosYProperty); }
         set { SetValue(VirtualLayerHintPosYProperty, value); }
      }
      #endregion

      #region protected methods
      /// <summary>
      /// Methode wird aufgerufen, wenn sich die IsMouseOver only Value-Eigenschaft für jedes Element ändert.
      /// </summary>
      /// <param name="e">Bietet Daten für die Event-Klasse.</param>
      protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
      {
         ((SiCommonGUI.Controls.SelectionList.ToothSelector.Model.SiCToothRespresentation)DataContext).TooltipData.ToothNumber = this.ToothNumber;
         ((SiCommonGUI.Controls.SelectionList.ToothSelector.Model.SiCToothRespresentation)DataContext).IsMouseOver = true;
         // Records that the pointer is over this tooth, which the press and release handlers check
         // before a click counts. The two DataContext writes above need DataContext to be a
         // SiCToothRespresentation, which the ToothNumber binding supplies.
         isMouseOverButton = true;
      }

      /// <summary>
      /// Methode wird aufgerufen, wenn sich die IsMouseOver only Value-Eigenschaft für jedes Element ändert.
      /// </summary>
      /// <param name="e">Bietet Daten für die Event-Klasse.</param>
      protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
      {
         ((SiCommonGUI.Controls.SelectionList.ToothSelector.Model.SiCToothRespresentation)DataContext).IsMouseOver = false;
         // With this cleared, a release after the pointer has left no longer counts as a click,
         // even when the press started on this tooth.
         isMouseOverButton = false;
      }

      /// <summary>
      /// Raises the MouseLeftButtonDown routed event by using the event data that is provided.
      /// </summary>
      /// <param name="e">Event data for the event.</param>
      protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
      {
         // A press arms a click only when it starts over the tooth. The right-button handler uses
         // the same flag, so a press of either button arms it.
         if (isMouseOverButton && !isMouseButtonDown)
         {
            isMouseButtonDown = true;
         }
      }

      /// <summary>
      /// Raises the MouseLeftButtonUp routed event by using the event data that is provided.
      /// </summary>
      /// <param name="e">Event data for the event.</param>
      protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
      {
         // A left release reaches the controller only when a press was armed and the pointer is
         // still over the tooth.
         if (isMouseButtonDown)
         {
            if (isMouseOverButton)
            {
               // Hands this tooth's DataContext to the shared controller; true marks a left click.
               SiCToothSelectorController.Instance.ElementClicked((Model.SiCToothSelectorElementRepresentationBase)DataContext, true);
            }
         }

         // Disarms on every release, whether or not it produced a click, so the next click needs a
         // fresh press.
         isMouseButtonDown = false;
      }

      /// <summary>
      /// Raises the MouseRightButtonDown routed event by using the event data that is provided.
      /// </summary>
      /// <param name="e">Event data for the event.</param>
      protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
      {
         // Same arming rule as the left button, sharing isMouseButtonDown.
         if (isMouseOverButton && !isMouseButtonDown)
         {
            isMouseButtonDown = true;
         }
      }

      /// <summary>
      /// Methode wird aufgerufen, wenn die rechte Maustaste über diesem Element losgelassen wird.
      /// </summary>
      /// <param name="e">Bietet Daten für die Event-Klasse.</param>
      protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
      {
         // Mirrors the left release; the controller is told false for a right click.
         if (isMouseButtonDown)
         {
            if (isMouseOverButton)
            {
               SiCToothSelectorController.Instance.ElementClicked((Model.SiCToothSelectorElementRepresentationBase)DataContext, false);
            }
         }

         // The right release also disarms every time.
         isMouseButtonDown = false;
      }

      /// <summary>
      /// Called when the ToothNumber property changes; binds the data context to the matching tooth.
      /// </summary>
      protected static void ToothNumberPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
      {
         // The callback is static and shared by every instance; d is the button whose ToothNumber
         // changed.
         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            // Bindet direkt an das Element 'Model.SiCToothRespresentation' im SiCToothSelectorController.
            string path = string.Format("Tooths[{0}]", e.NewValue);
            // For ToothNumber 5 the path is Tooths[5], so the DataContext follows the controller's
            // entry for that number. OneWay means the button never writes back into the
            // controller.
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding(path)
            {
               Source = SiCToothSelectorController.Instance,
               Mode = System.Windows.Data.BindingMode.OneWay,
            };
            // Setting a new binding on DataContext replaces the earlier one, so changing
            // ToothNumber moves the button to the other tooth's data.
            button.SetBinding(DataContextProperty, binding);
         }
      }

      /// <summary>
      /// Occurs when a dependency property that defines visual state changes.
      /// </summary>
      /// <param name="e">Bietet Daten für die Event-Klasse.</param>
      protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
      {
         // The base call comes first so WPF's own handling of the change runs before the images
         // are recomputed.
         base.OnPropertyChanged(e);

         var prop = e.Property;

         // Any of these four inputs can change which picture a coercion callback picks, so all
         // five derived properties are recomputed together. IsMouseOver is included because
         // several callbacks switch pictures while the pointer hovers.
         if (prop == SelectionStateProperty
            || prop == ToothRestorationTypeProperty
            || prop == ToothNumberProperty
            || prop == IsMouseOverProperty)
         {
            CoerceValue(MouseOverImageProperty);
            CoerceValue(MainImageProperty);
            CoerceValue(UnderlayImageProperty);
            CoerceValue(BackgroundImageProperty);
            CoerceValue(BackgroundImageMarginProperty);

            // This runs after the coercions above, so they still saw the previous
            // LastToothRestorationType; afterwards the new type counts as the last type for later
            // recomputations such as hover changes.
            if (prop == ToothRestorationTypeProperty)
            {
               LastToothRestorationType = ToothRestorationType;
            }
         }
         else if (prop == VirtualLayerHintPosXProperty
            || prop == VirtualLayerHintPosYProperty)
         {
            // Only the hint margin depends on the X and Y positions.
            CoerceValue(VirtualLayerHintMarginProperty);
         }
      }
      #endregion

      #region dependency property accessors
      /// <summary>
      /// Identifies the <see cref="ToothNumber"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty ToothNumberProperty;

      /// <summary>
      /// Gets or sets, which tooth is represented by this selector.
      /// </summary>
      public int ToothNumber
      {
         // Setting this rebinds the DataContext through ToothNumberPropertyChanged and recomputes
         // the images, whose resource keys end with this number.
         get { return (int)GetValue(ToothNumberProperty); }
         set { SetValue(ToothNumberProperty, value); }
      }

      /// <summary>
      /// Identifies the <see cref="SelectionState"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty SelectionStateProperty;

      /// <summary>
      /// Gets or sets the selection state of this tooth.
      /// </summary>
      public Model.SiEToothSelectionState SelectionState
      {
         // Drives the tint prefix of the main and underlay images.
         get { return (Model.SiEToothSelectionState)GetValue(SelectionStateProperty); }
         set { SetValue(SelectionStateProperty, value); }
      }

      /// <summary>
      /// Identifies the <see cref="ToothRestorationType"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty ToothRestorationTypeProperty;

      /// <summary>
      /// Gets or sets the restoration type of this tooth.
      /// </summary>
      public Model.SiEToothRestorationType ToothRestorationType
      {
         get { return (Model.SiEToothRestorationType)GetValue(ToothRestorationTypeProperty); }
         // A change re-runs the image coercions first and then updates LastToothRestorationType.
         set { SetValue(ToothRestorationTypeProperty, value); }
      }

      /// <summary>
      /// Identifies the <see cref="LastToothRestorationType"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty LastToothRestorationTypeProperty;

      /// <summary>
      /// Gets or sets the restoration type of the last selected restoration type of a tooth, used for implant planning.
      /// </summary>
      public Model.SiEToothRestorationType LastToothRestorationType
      {
         get { return (Model.SiEToothRestorationType)GetValue(LastToothRestorationTypeProperty); }
         set { SetValue(LastToothRestorationTypeProperty, value); }
      }

      /// <summary>
      /// Identifies the <see cref="MouseOverImage"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty MouseOverImageProperty;

      /// <summary>
      /// Gets or sets the mouse-over glow drawing image.
      /// </summary>
      public System.Windows.Media.ImageSource MouseOverImage
      {
         get { return (System.Windows.Media.ImageSource)GetValue(MouseOverImageProperty); }
         set { SetValue(MouseOverImageProperty, value); }
      }

      /// <summary>
      /// Picks the hover glow picture from the restoration type alone, except for ImplantPlanning,
      /// which also looks at the last type and the hover state. The name gets the prefix IDI_ and
      /// the tooth number as suffix and is looked up as a component resource of this type, so a
      /// Pontic on tooth 14 looks up IDI_PonticGlow14.
      /// </summary>
      private static object MouseOverImageCoerceValue(System.Windows.DependencyObject d, object baseValue)
      {
         // UnsetValue survives only when d is not a SiCToothButton; every other path overwrites
         // it.
         object value = System.Windows.DependencyProperty.UnsetValue;

         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            string imageKey = null;
            switch (button.ToothRestorationType)
            {
            // No restoration means no glow, so the value becomes null below.
            case Model.SiEToothRestorationType.None:
               imageKey = null;
               break;
            case Model.SiEToothRestorationType.Preparation:
            case Model.SiEToothRestorationType.Crown:
            case Model.SiEToothRestorationType.CrownMultilayer:
            case Model.SiEToothRestorationType.Inlay:
            case Model.SiEToothRestorationType.AbutmentMultilayer:
            case Model.SiEToothRestorationType.Veneer:
            case Model.SiEToothRestorationType.CrownAbutment:
            case Model.SiEToothRestorationType.AutoDetect:
               // These crown-like types all share the generic tooth glow.
               imageKey = "ToothGlow";
               break;
            case Model.SiEToothRestorationType.Missing:
            case Model.SiEToothRestorationType.DottedLine:
               imageKey = "MissingGlow";
               break;
            case Model.SiEToothRestorationType.Abutment:
               imageKey = "AbutGlow";
               break;

            case Model.SiEToothRestorationType.Pontic:
            case Model.SiEToothRestorationType.Telescope:
            case Model.SiEToothRestorationType.Framework:
            case Model.SiEToothRestorationType.FrameworkPontic:
               // Each of these four has its own glow named after the enum value, for example
               // FrameworkGlow.
               imageKey = button.ToothRestorationType.ToString() + "Glow";
               break;

            case Model.SiEToothRestorationType.ImplantPlanning:
               // While the pointer hovers over a tooth whose last type was Crown or CrownAbutment,
               // the generic tooth glow is shown; otherwise the key is ImplantPlanningGlow.
               if (button.IsLastTypeCrownType() && button.IsMouseOver)
               {
                  imageKey = "ToothGlow";
               }
               else
               {
                  imageKey = button.ToothRestorationType.ToString() + "Glow";
               }
               break;
            // Types not listed keep imageKey null, so the property becomes null.
            default:
               break;
            }

            if (imageKey != null)
            {
               // The tooth number is part of every key, so each tooth has its own picture for each
               // state.
               imageKey = string.Format("IDI_{0}{1}", imageKey, button.ToothNumber);
               // TryFindResource returns null instead of throwing when no resource has this key,
               // so a missing picture leaves the image empty.
               value = System.Windows.Application.Current.TryFindResource(new System.Windows.ComponentResourceKey(typeof(SiCToothButton), imageKey));
            }
            else
            {
               value = null;
            }
         }

         return value;
      }

      /// <summary>
      /// Identifies the <see cref="MainImageProperty"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty MainImageProperty;

      /// <summary>
      /// Gets or sets the main tooth drawing image.
      /// </summary>
      public System.Windows.Media.ImageSource MainImage
      {
         get { return (System.Windows.Media.ImageSource)GetValue(MainImageProperty); }
         set { SetValue(MainImageProperty, value); }
      }

      /// <summary>
      /// Builds the main tooth picture key from a tint prefix chosen by selection state and a body
      /// name chosen by restoration type. For example, a selected Crown on tooth 21 gives
      /// IDI_O_Crown21. The same crown unselected gives IDI_Crown21 in the default colour set and
      /// IDI_B_Crown21 when IsChairSiteColors is true.
      /// </summary>
      private static object MainImageCoerceValue(System.Windows.DependencyObject d, object baseValue)
      {
         object value = System.Windows.DependencyProperty.UnsetValue;

         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            // Tints image.
            bool chairSiteColors = IsChairSiteColors();

            string imageKey = null;
            string tintKey;

            // For the tint prefix, focus uses P_ in the alternative colour set and B_ otherwise,
            // and selection always uses O_. Any other state uses B_ in the alternative set or no
            // prefix.
            switch (button.SelectionState)
            {
            case Model.SiEToothSelectionState.Focus:
               tintKey = chairSiteColors ? "P_" : "B_";
               break;
            case Model.SiEToothSelectionState.Selected:
               tintKey = "O_";
               break;
            default:
               tintKey = chairSiteColors ? "B_" : "";
               break;
            }

            switch (button.ToothRestorationType)
            {
            case Model.SiEToothRestorationType.None:
            case Model.SiEToothRestorationType.Missing:
            case Model.SiEToothRestorationType.DottedLine:
               // These types have no main body picture, so MainImage becomes null.
               imageKey = null;
               break;

            case Model.SiEToothRestorationType.Preparation:
               // Preparation never gets a tint prefix; the alternative colour set shows the crown
               // picture instead.
               imageKey = chairSiteColors ? "Crown" : "Preparation";
               break;

            case Model.SiEToothRestorationType.Abutment:
            case Model.SiEToothRestorationType.Inlay:
            case Model.SiEToothRestorationType.Veneer:
            case Model.SiEToothRestorationType.CrownAbutment:
            case Model.SiEToothRestorationType.Pontic:
            case Model.SiEToothRestorationType.Telescope:
            case Model.SiEToothRestorationType.Framework:
            case Model.SiEToothRestorationType.FrameworkPontic:
               if (tintKey != null)
               {
                  // These types use a picture named after the enum value behind the tint prefix,
                  // for example B_Pontic.
                  imageKey = tintKey + button.ToothRestorationType.ToString();
               }
               break;

            case Model.SiEToothRestorationType.Crown:
               // While hovered, a crown whose last type was ImplantPlanning shows the
               // CrownAbutment picture. imageKey is still null here, and concatenating null adds
               // nothing, so the key is just the tint plus the name.
               if (button.LastToothRestorationType == Model.SiEToothRestorationType.ImplantPlanning && button.IsMouseOver)
               {
                  imageKey = imageKey + tintKey + "CrownAbutment";
               }
               else if (tintKey != null)
               {
                  imageKey = imageKey + tintKey + button.ToothRestorationType.ToString();
               }
               break;

            case Model.SiEToothRestorationType.AutoDetect:
               // AutoDetect ignores the tint prefix: it uses A_Crown, or O_Crown when selected.
               imageKey = "A_Crown";
               if (button.SelectionState == Model.SiEToothSelectionState.Selected)
               {
                  imageKey = "O_Crown";
               }
               break;
            case Model.SiEToothRestorationType.AbutmentMultilayer:
               if (tintKey != null)
               {
                  // AbutmentMultilayer reuses the Abutment picture, and CrownMultilayer below
                  // reuses the Framework picture, both with the tint prefix.
                  imageKey = tintKey + "Abutment";
               }
               break;
            case Model.SiEToothRestorationType.CrownMultilayer:
               if (tintKey != null)
               {
                  imageKey = tintKey + "Framework";
               }
               break;
            case Model.SiEToothRestorationType.ImplantPlanning:
               if (tintKey != null)
               {
                  // Same hover rule as the glow: while hovered, a last type of Crown or
                  // CrownAbutment switches to the CrownAbutment picture; otherwise the
                  // ImplantPlanning picture is used.
                  if (button.IsLastTypeCrownType() && button.IsMouseOver)
                  {
                     imageKey = imageKey + tintKey + "CrownAbutment";
                  }
                  else
                  {
                     imageKey = imageKey + tintKey + button.ToothRestorationType.ToString();
                  }
               }
               break;
            default:
               break;
            }

            if (imageKey != null)
            {
               // Same per-tooth key format and lookup as the glow image.
               imageKey = string.Format("IDI_{0}{1}", imageKey, button.ToothNumber);
               value = System.Windows.Application.Current.TryFindResource(new System.Windows.ComponentResourceKey(typeof(SiCToothButton), imageKey));
            }
            else
            {
               value = null;
            }
         }

         return value;
      }

      /// <summary>
      /// Identifies the <see cref="UnderlayImage"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty UnderlayImageProperty;

      /// <summary>
      /// Gets or sets the crown abutment tooth drawing image.
      /// </summary>
      public System.Windows.Media.ImageSource UnderlayImage
      {
         get { return (System.Windows.Media.ImageSource)GetValue(UnderlayImageProperty); }
         set { SetValue(UnderlayImageProperty, value); }
      }

      /// <summary>
      /// Chooses an optional picture drawn beneath the main one, mostly a crown with the same tint
      /// prefix. CrownMultilayer and CrownAbutment always have one, and Inlay and Veneer have one
      /// without a tint. AbutmentMultilayer, a Crown whose last type was ImplantPlanning, and
      /// ImplantPlanning whose last type was a crown type have one only while hovered. All other
      /// types give null.
      /// </summary>
      private static object UnderlayImageCoerceValue(System.Windows.DependencyObject d, object baseValue)
      {
         object value = System.Windows.DependencyProperty.UnsetValue;

         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            bool chairSiteColors = IsChairSiteColors();

            string imageKey = null;
            string tintKey;

            // Uses the same tint rule as MainImageCoerceValue, so both layers carry the same
            // colour prefix.
            switch (button.SelectionState)
            {
            case Model.SiEToothSelectionState.Focus:
               tintKey = chairSiteColors ? "P_" : "B_";
               break;
            case Model.SiEToothSelectionState.Selected:
               tintKey = "O_";
               break;
            default:
               tintKey = chairSiteColors ? "B_" : "";
               break;
            }

            switch (button.ToothRestorationType)
            {
            case Model.SiEToothRestorationType.None:
            case Model.SiEToothRestorationType.Preparation:
            case Model.SiEToothRestorationType.Abutment:
            case Model.SiEToothRestorationType.Missing:
            case Model.SiEToothRestorationType.Pontic:
            case Model.SiEToothRestorationType.Telescope:
            case Model.SiEToothRestorationType.Framework:
            case Model.SiEToothRestorationType.DottedLine:
            case Model.SiEToothRestorationType.FrameworkPontic:
            case Model.SiEToothRestorationType.AutoDetect:
               imageKey = null;
               break;

            case Model.SiEToothRestorationType.Crown:
               if (button.LastToothRestorationType == Model.SiEToothRestorationType.ImplantPlanning && button.IsMouseOver)
               {
                  imageKey = tintKey + "Crown";
               }
               else
               {
                  imageKey = null;
               }
               break;
            case Model.SiEToothRestorationType.Inlay:
            case Model.SiEToothRestorationType.Veneer:
               // Inlay and Veneer sit over an untinted base, the same one Preparation uses in the
               // main image.
               imageKey = chairSiteColors ? "Crown" : "Preparation";
               break;
            case Model.SiEToothRestorationType.AbutmentMultilayer:
               if (button.IsMouseOver)
               {
                  imageKey = tintKey + "Crown";
               }
               else
               {
                  imageKey = null;
               }
               break;
            case Model.SiEToothRestorationType.CrownMultilayer:
            case Model.SiEToothRestorationType.CrownAbutment:
               imageKey = tintKey + "Crown";
               break;
            case Model.SiEToothRestorationType.ImplantPlanning:
               if (button.IsLastTypeCrownType() && button.IsMouseOver)
               {
                  imageKey = tintKey + "Crown";
               }
               else
               {
                  imageKey = null;
               }
               break;
            default:
               break;
            }

            if (imageKey != null)
            {
               imageKey = string.Format("IDI_{0}{1}", imageKey, button.ToothNumber);
               value = System.Windows.Application.Current.TryFindResource(new System.Windows.ComponentResourceKey(typeof(SiCToothButton), imageKey));
            }
            else
            {
               value = null;
            }
         }

         return value;
      }

      /// <summary>
      /// Identifies the <see cref="BackgroundImage"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty BackgroundImageProperty;

      /// <summary>
      /// Gets or sets the mouth drawing background image.
      /// </summary>
      public System.Windows.Media.ImageSource BackgroundImage
      {
         get { return (System.Windows.Media.ImageSource)GetValue(BackgroundImageProperty); }
         set { SetValue(BackgroundImageProperty, value); }
      }

      /// <summary>
      /// Picks a picture drawn behind the tooth. Abutment, Pontic and FrameworkPontic get a shadow
      /// named after the type, for example IDI_PonticShadow14. Telescope and Framework get a stump,
      /// and DottedLine gets a dotted line. Selection state and hover play no part here.
      /// </summary>
      private static object BackgroundImageCoerceValue(System.Windows.DependencyObject d, object baseValue)
      {
         object value = System.Windows.DependencyProperty.UnsetValue;

         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            string imageKey = null;
            switch (button.ToothRestorationType)
            {
            case Model.SiEToothRestorationType.None:
            case Model.SiEToothRestorationType.Preparation:
            case Model.SiEToothRestorationType.Crown:
            case Model.SiEToothRestorationType.CrownMultilayer:
            case Model.SiEToothRestorationType.Inlay:
            case Model.SiEToothRestorationType.AbutmentMultilayer:
            case Model.SiEToothRestorationType.Veneer:
            case Model.SiEToothRestorationType.CrownAbutment:
            case Model.SiEToothRestorationType.Missing:
            case Model.SiEToothRestorationType.ImplantPlanning:
            case Model.SiEToothRestorationType.AutoDetect:
               imageKey = null;
               break;

            case Model.SiEToothRestorationType.Abutment:
            case Model.SiEToothRestorationType.Pontic:
            case Model.SiEToothRestorationType.FrameworkPontic:
               imageKey = button.ToothRestorationType.ToString() + "Shadow";
               break;

            case Model.SiEToothRestorationType.Telescope:
            case Model.SiEToothRestorationType.Framework:
               imageKey = "Stump";
               break;
            case Model.SiEToothRestorationType.DottedLine:
               imageKey = "DottedLine";
               break;
            default:
               break;
            }

            if (imageKey != null)
            {
               imageKey = string.Format("IDI_{0}{1}", imageKey, button.ToothNumber);
               value = System.Windows.Application.Current.TryFindResource(new System.Windows.ComponentResourceKey(typeof(SiCToothButton), imageKey));
            }
            else
            {
               value = null;
            }

         }

         return value;
      }

      /// <summary>
      /// Identifies the <see cref="BackgroundImageMargin"/> dependency property.
      /// </summary>
      public static readonly System.Windows.DependencyProperty BackgroundImageMarginProperty;

      /// <summary>
      /// Gets or sets the background image margin.
      /// </summary>
      public System.Windows.Thickness BackgroundImageMargin
      {
         get { return (System.Windows.Thickness)GetValue(BackgroundImageMarginProperty); }
         set { SetValue(BackgroundImageMarginProperty, value); }
      }

      /// <summary>
      /// Drops the offset only for Abutment and FrameworkPontic. Every other type gets a margin of
      /// 10,10,-10,-10, which moves the background 10 units right and down while keeping its size.
      /// </summary>
      private static object BackgroundImageMarginCoerceValue(System.Windows.DependencyObject d, object baseValue)
      {
         object value = System.Windows.DependencyProperty.UnsetValue;

         SiCToothButton button = d as SiCToothButton;
         if (button != null)
         {
            switch (button.ToothRestorationType)
            {
            case Model.SiEToothRestorationType.Abutment:
            case Model.SiEToothRestorationType.FrameworkPontic:
               value = new System.Windows.Thickness(0);
               break;
            default:
               value = new System.Windows.Thickness(10, 10, -10, -10);
               break;
            }
         }

         return value;
      }

      /// <summary>
      /// Returns true for four product values read from the application information manager, and
      /// false for any other product. The result selects the alternative colour set and picture
      /// names used by the main and underlay images.
      /// </summary>
      private static bool IsChairSiteColors()
      {
         bool ret = false;

         VelleVan.Consts.EProduct eProduct = SiCommonGUI.Managers.SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
         switch (eProduct)
         {
         case VelleVan.Consts.EProduct.ChairSide:
         case VelleVan.Consts.EProduct.SDScanCS:
         case VelleVan.Consts.EProduct.SDExpert:
         case VelleVan.Consts.EProduct.SDImplantExpert:
            ret = true;
            break;
         default:
            break;
         }

         return ret;
      }
      #endregion

      #region public methods
      /// <summary>
      /// Is last tooth restoration type a crown type restoration.
      /// </summary>
      /// <returns> Last tooth restoration is a crown type restoration.</returns>
      public bool IsLastTypeCrownType()
      {
         // The ImplantPlanning hover rules in the coercion callbacks rely on this check, and only
         // Crown and CrownAbutment count.
         return LastToothRestorationType == Model.SiEToothRestorationType.Crown ||
                LastToothRestorationType == Model.SiEToothRestorationType.CrownAbutment;
      }
      #endregion
   }
}
