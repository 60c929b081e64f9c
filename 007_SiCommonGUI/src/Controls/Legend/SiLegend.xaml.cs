/*
 * Draws a legend as a gradient bar with tick labels: color ranges become gradient stops, and tick
 * marks become text and short lines on a separate canvas. When the template is applied, makeBrush
 * scans the ranges for the overall minimum and maximum, keeps them in _min and _max, and builds
 * the brush. makeTickCanvas then reuses those bounds to place each tick, so it must run after
 * makeBrush. Both results are published through dependency properties for the control's template
 * to bind to, and orientation decides whether values map along the height or the width.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCLegendColorBar : Control
    {

        /// <summary>
        /// Points the default style key at this type so WPF looks up the template for
        /// SiCLegendColorBar rather than the one for the base Control.
        /// </summary>
        static SiCLegendColorBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(typeof(SiCLegendColorBar)));


        }

        public SiCLegendColorBar()
        {
            SetValue(ColorRangeListProperty, new List<SiSColorRange>());
            SetValue(TickMarkListProperty, new List<SiSTickMark>());
        }

        /// <summary>
        /// Defaults to 10 units. In horizontal mode makeTickCanvas also spaces ticks along this
        /// width.
        /// </summary>
        public static readonly DependencyProperty BarWidthProperty =
                    DependencyProperty.Register("BarWidth", typeof(double), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(10.0));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("Breite der Legende")]
        public double BarWidth
        {
            get { return (double)GetValue(BarWidthProperty); }
            set { SetValue(BarWidthProperty, value); }
        }

        /// <summary>
        /// Defaults to 200 units. In vertical mode tick positions are scaled over this height, and
        /// the tick canvas is made 15 units taller.
        /// </summary>
        public static readonly DependencyProperty BarHeightProperty =
                    DependencyProperty.Register("BarHeight", typeof(double), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(200.0));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("Höhe der Legende")]
        public double BarHeight
        {
            get { return (double)GetValue(BarHeightProperty); }
            set { SetValue(BarHeightProperty, value); }
        }


        /// <summary>
        /// True maps values top to bottom and false maps them left to right. Both the gradient
        /// direction and the tick layout read it.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty =
                   DependencyProperty.Register("IsVertical", typeof(bool), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(true));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("Wird der Farbbalken vertikal oder horizontal dargestellt?")]
        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        /// <summary>
        /// Each control receives its own list instance in its constructor.
        /// </summary>
        public static readonly DependencyProperty ColorRangeListProperty =
                     DependencyProperty.Register("ColorRangeList", typeof(List<SiSColorRange>), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(new List<SiSColorRange>()));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("Liste der Color-Ranges")]
        public List<SiSColorRange> ColorRangeList
        {
            get { return (List<SiSColorRange>)GetValue(ColorRangeListProperty); }
            set { SetValue(ColorRangeListProperty, value); }
        }

        public static readonly DependencyProperty TickMarkListProperty =
                    DependencyProperty.Register("TickMarkList", typeof(List<SiSTickMark>), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(new List<SiSTickMark>()));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("Liste der Markierungen der Legende")]
        public List<SiSTickMark> TickMarkList
        {
            get { return (List<SiSTickMark>)GetValue(TickMarkListProperty); }
            set { SetValue(TickMarkListProperty, value); }
        }


        /// <summary>
        /// Holds the output of makeBrush, which OnApplyTemplate sets, so it is null until the
        /// template has been applied.
        /// </summary>
        public static readonly DependencyProperty ColorBarBrushProperty =
                    DependencyProperty.Register("ColorBarBrush", typeof(LinearGradientBrush), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(null));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("ColorBarBrush für das Rectangle")]
        public LinearGradientBrush ColorBarBrush
        {
            get { return (LinearGradientBrush)GetValue(ColorBarBrushProperty); }
            set { SetValue(ColorBarBrushProperty, value); }
        }



        /// <summary>
        /// Holds the output of makeTickCanvas, a new Canvas built each time the template is
        /// applied.
        /// </summary>
        public static readonly DependencyProperty TextCanvasProperty =
                    DependencyProperty.Register("TextCanvas", typeof(Canvas), typeof(SiCLegendColorBar), new FrameworkPropertyMetadata(null));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Contoso")]
        [System.ComponentModel.Description("TextCanvasmarkierungen im Canvas")]
        public Canvas TextCanvas
        {
            get { return (Canvas)GetValue(TextCanvasProperty); }
            set { SetValue(TextCanvasProperty, value); }
        }





        /// <summary>
        /// These are running bounds across all range endpoints. They are seeded with the extreme
        /// doubles so that the first comparison replaces them, and makeTickCanvas also reads them.
        /// </summary>
        double _min = Double.MaxValue;
        double _max = Double.MinValue;
        public LinearGradientBrush makeBrush()
        {
            //compute min and max
            if (ColorRangeList != null)
            {
                // Start and end are both compared, so a range may run in either direction; for
                // example, ranges 0..50 and 100..50 give _min 0 and _max 100.
                foreach (var range in ColorRangeList)
                {
                    _min = Math.Min(_min, Math.Min(range.m_dStart, range.m_dEnd));
                    _max = Math.Max(_max, Math.Max(range.m_dStart, range.m_dEnd));
                }
            }


            //prepare gradient brush
            var gradientBrush = new LinearGradientBrush();

            // Gradient points are relative to the painted element, so the bar runs from top centre
            // to bottom centre, or from left middle to right middle.
            if (IsVertical)
            {
                gradientBrush.StartPoint = new Point(0.5, 0);
                gradientBrush.EndPoint = new Point(0.5, 1);
            }
            else
            {
                gradientBrush.StartPoint = new Point(0, 0.5);
                gradientBrush.EndPoint = new Point(1, 0.5);
            }

            if (ColorRangeList != null && ColorRangeList.Count > 0)
            {
                foreach (var range in ColorRangeList)
                {
                    // Each endpoint is normalised to 0..1 across the overall span; with _min 0 and
                    // _max 100, a range 50..100 gives stops at offsets 0.5 and 1.0.
                    var scaledStart = (range.m_dStart - _min) / (_max - _min);
                    var scaledEnd = (range.m_dEnd - _min) / (_max - _min);

                    // Colour text is parsed by ColorConverter, for example a named colour or a
                    // #RRGGBB value, and text it cannot parse throws.
                    var gradientStop = new GradientStop((Color)ColorConverter.ConvertFromString(range.m_sStartColor), scaledStart);
                    var gradientStopEnd = new GradientStop((Color)ColorConverter.ConvertFromString(range.m_sEndColor), scaledEnd);

                    // Stops are added in list order. Adjacent ranges that share a value put two
                    // stops at the same offset, which gives a hard colour change there.
                    gradientBrush.GradientStops.Add(gradientStop);
                    gradientBrush.GradientStops.Add(gradientStopEnd);

                }

            }

            return gradientBrush;

        }

        public Canvas makeTickCanvas()
        {
            Canvas tickCanvas = new Canvas();

            // The canvas leaves room beside the bar for labels: 50 units wide when vertical and 55
            // tall when horizontal. Along the bar it is 15 units longer than the bar itself.
            if (IsVertical)
            {
                tickCanvas.Width = 50;
                tickCanvas.Height = BarHeight + 15;
            }
            else
            {
                tickCanvas.Height = 55;
                tickCanvas.Width = this.BarWidth + 15;

            }



            if (TickMarkList != null && TickMarkList.Count > 0)
            {


                foreach (var tick in TickMarkList)
                {
                    Line legendTickLine = null;

                    // Create the text.
                    TextBlock legendTickText = new TextBlock();
                    legendTickText.Text = tick.m_sText;
                    tickCanvas.Children.Add(legendTickText);

                    if (tick.m_hasLine)
                    {
                        legendTickLine = new Line();
                        // Binding the stroke to this control's Foreground makes tick lines follow
                        // that colour, including later changes.
                        System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
                        binding.Source = this;
                        binding.Path = new PropertyPath("Foreground");
                        System.Windows.Data.BindingOperations.SetBinding(legendTickLine, Line.StrokeProperty, binding);
                        legendTickLine.StrokeThickness = 1;

                        tickCanvas.Children.Add(legendTickLine);
                    }


                    //math computing for scaling factor and position

                    double scaledValuePos = (tick.m_dPosition - _min) / (_max - _min);

                    //depending on orientation
                    if (IsVertical)
                    {

                        // Positions use the bounds from makeBrush. For example, with _min 0, _max
                        // 100, a tick at 25 and BarHeight 200, the scaled value is 0.25, the label
                        // top is 50, and the line runs from x 0 to 6 at y 57.5.
                        Canvas.SetLeft(legendTickText, 8);
                        Canvas.SetTop(legendTickText, scaledValuePos * BarHeight);

                        if (legendTickLine != null)
                        {
                            legendTickLine.X1 = 0;
                            legendTickLine.X2 = 6;
                            legendTickLine.Y1 = legendTickLine.Y2 = (scaledValuePos * BarHeight) + 7.5;
                        }

                    }
                    else
                    {
                        Canvas.SetLeft(legendTickText, scaledValuePos * BarWidth);
                        Canvas.SetTop(legendTickText, 8);

                        // The label is rotated 90 degrees through LayoutTransform, so layout
                        // measures it as a vertical strip starting at the tick's horizontal
                        // position.
                        legendTickText.LayoutTransform = new RotateTransform(90, 0, 0);

                        if (legendTickLine != null)
                        {
                            legendTickLine.Y1 = 0;
                            legendTickLine.Y2 = 6;
                            legendTickLine.X1 = legendTickLine.X2 = (scaledValuePos * BarWidth) + 7.5;
                        }
                    }

                }
            }

            return tickCanvas;
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Order matters here, because makeBrush fills _min and _max, which makeTickCanvas
            // reads for tick positions.
            ColorBarBrush = makeBrush();
            TextCanvas = makeTickCanvas();



        }
    }
}
