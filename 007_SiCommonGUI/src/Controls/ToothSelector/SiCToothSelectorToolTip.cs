/*
 * Provides a tooltip control for a tooth button that exposes the tooth number, restoration type,
 * design mode, machine and material texts as read-only dependency properties for its style. The
 * texts are copied once from a SiCToolTipInfo in the constructor. While the tooltip is loaded, it
 * keeps CalculatedVerticalOffset at the negative half of the combined heights of itself and its
 * placement target, recomputing that value whenever its own size changes. The size handler is
 * attached on Loaded and removed on Unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.ToothSelector
{
    internal class SiCToothSelectorToolTip : ToolTip
    {
        #region DependencyProperties
        /// <summary>
        /// Each text is registered read-only with a private key. Outside code can read and bind to
        /// it through the public DependencyProperty, but only this class and subclasses, through
        /// the protected setters, can write it. Every text defaults to string.Empty.
        /// </summary>
        static readonly DependencyPropertyKey ReadOnlyToothNumberProperty = DependencyProperty.RegisterReadOnly(
            "ToothNumber",
            typeof(string),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(string.Empty)
        );

        public static readonly DependencyProperty ToothNumberProperty = ReadOnlyToothNumberProperty.DependencyProperty;

        static readonly DependencyPropertyKey ReadOnlyRestorationTypeProperty = DependencyProperty.RegisterReadOnly(
            "RestorationType",
            typeof(string),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(string.Empty)
        );

        public static readonly DependencyProperty RestorationTypeProperty = ReadOnlyRestorationTypeProperty.DependencyProperty;

        static readonly DependencyPropertyKey ReadOnlyDesignModeProperty = DependencyProperty.RegisterReadOnly(
            "DesignMode",
            typeof(string),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(string.Empty)
        );

        public static readonly DependencyProperty DesignModeProperty = ReadOnlyDesignModeProperty.DependencyProperty;

        static readonly DependencyPropertyKey ReadOnlyMachineDescriptionProperty = DependencyProperty.RegisterReadOnly(
            "MachineDescription",
            typeof(string),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(string.Empty)
        );

        public static readonly DependencyProperty MachineDescriptionProperty = ReadOnlyMachineDescriptionProperty.DependencyProperty;

        static readonly DependencyPropertyKey ReadOnlyMaterialDescriptionProperty = DependencyProperty.RegisterReadOnly(
            "MaterialDescription",
            typeof(string),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(string.Empty)
        );

        public static readonly DependencyProperty MaterialDescriptionProperty = ReadOnlyMaterialDescriptionProperty.DependencyProperty;

        /// <summary>
        /// CalculatedVerticalOffset is writable and defaults to 0.0. It is overwritten on Loaded
        /// and on every size change.
        /// </summary>
        public static readonly DependencyProperty CalculatedVerticalOffsetProperty = DependencyProperty.Register(
            "CalculatedVerticalOffset",
            typeof(double),
            typeof(SiCToothSelectorToolTip),
            new FrameworkPropertyMetadata(0.0)
        );
        #endregion DependencyProperties

        public string ToothNumber
        {
            get { return (string)GetValue(ToothNumberProperty); }
            protected set { SetValue(ReadOnlyToothNumberProperty, value); }
        }

        public string RestorationType
        {
            get { return (string)GetValue(RestorationTypeProperty); }
            protected set { SetValue(ReadOnlyRestorationTypeProperty, value); }
        }

        public string DesignMode
        {
            get { return (string)GetValue(DesignModeProperty); }
            protected set { SetValue(ReadOnlyDesignModeProperty, value); }
        }

        public string MachineDescription
        {
            get { return (string)GetValue(MachineDescriptionProperty); }
            protected set { SetValue(ReadOnlyMachineDescriptionProperty, value); }
        }

        public string MaterialDescription
        {
            get { return (string)GetValue(MaterialDescriptionProperty); }
            protected set { SetValue(ReadOnlyMaterialDescriptionProperty, value); }
        }

        public double CalculatedVerticalOffset
        {
            get { return (double)GetValue(CalculatedVerticalOffsetProperty); }
            set { SetValue(CalculatedVerticalOffsetProperty, value); }
        }

        static SiCToothSelectorToolTip()
        {
            // Points the default style key at this type so the theme style declared for
            // SiCToothSelectorToolTip applies instead of the base ToolTip style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToothSelectorToolTip), new FrameworkPropertyMetadata(typeof(SiCToothSelectorToolTip)));
        }

        public SiCToothSelectorToolTip()
        {
            // Both constructors run this one, so every instance gets the load and unload hooks.
            // The lambdas route into the virtual OnLoaded and OnUnloaded methods so subclasses can
            // extend them.
            Loaded += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            SizeChanged += SiCToolTip_SizeChanged;
            // For example, a tooltip 40 high over a target 60 high gives -(40 + 60) / 2 = -50.
            // PlacementTarget must already be set when the tooltip loads, because it is
            // dereferenced here.
            CalculatedVerticalOffset = -((ActualHeight + PlacementTarget.RenderSize.Height) / 2.0);
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Detaching here keeps a closed tooltip from recomputing and stops repeated Loaded
            // events from stacking up duplicate handlers.
            SizeChanged -= SiCToolTip_SizeChanged;
        }

        void SiCToolTip_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalculatedVerticalOffset = -((ActualHeight + PlacementTarget.RenderSize.Height) / 2.0);
        }

        public SiCToothSelectorToolTip(SiCToolTipInfo toolTipInfo)
            : this()
        {
            // A null info leaves every text at its string.Empty default.
            if (toolTipInfo == null)
                return;

            // Reading ToothNumber asks the odontogram manager at construction time, so this text
            // is fixed in whatever scheme is active then.
            ToothNumber = toolTipInfo.ToothNumber.ToString();
            RestorationType = toolTipInfo.RestorationType;
            DesignMode = toolTipInfo.DesignMode;
            // Null strings from the info, such as the machine and material texts, are stored as
            // null rather than the empty default.
            MaterialDescription = toolTipInfo.MaterialDescription;
            MachineDescription = toolTipInfo.MachineDescription;
        }
    }
}
