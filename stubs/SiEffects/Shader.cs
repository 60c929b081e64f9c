// Stands in for the SiEffects.Shader namespace of the SiEffects library: the grayscale effect as a plain effect (no pixel shader ships here) and the translate behavior.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace SiEffects.Shader
{
  public class GrayscaleEffect : ShaderEffect
  {
    public static readonly DependencyProperty DesaturationFactorProperty =
      DependencyProperty.Register("DesaturationFactor", typeof(double), typeof(GrayscaleEffect), new PropertyMetadata(0.0));

    public GrayscaleEffect(double desaturationFactor) => DesaturationFactor = desaturationFactor;

    public double DesaturationFactor
    {
      get => (double)GetValue(DesaturationFactorProperty);
      set => SetValue(DesaturationFactorProperty, value);
    }
  }

  public enum SiEAnimateOptions { None, Immediate, Both }

  /// <summary>Moves an element by a translate transform, at once or animated.</summary>
  public class SiCTranslateBehavior
  {
    private static readonly DependencyProperty TranslateBehaviorProperty =
      DependencyProperty.RegisterAttached("TranslateBehavior", typeof(SiCTranslateBehavior), typeof(SiCTranslateBehavior));
    private readonly TranslateTransform _transform = new TranslateTransform();

    public static SiCTranslateBehavior GetTranslateBehavior(UIElement element)
    {
      SiCTranslateBehavior behavior = (SiCTranslateBehavior)element.GetValue(TranslateBehaviorProperty);
      if (behavior == null)
      {
        behavior = new SiCTranslateBehavior();
        element.RenderTransform = behavior._transform;
        element.SetValue(TranslateBehaviorProperty, behavior);
      }
      return behavior;
    }

    /// <summary>Stops a running move where it is.</summary>
    public void InitMoving()
    {
      Point current = new Point(_transform.X, _transform.Y);
      MoveTo(current, current, SiEAnimateOptions.Immediate);
    }

    public void SetPosition(Point target, SiEAnimateOptions animate) => SetPosition(new Point(_transform.X, _transform.Y), target, animate);

    public void SetPosition(Point start, Point target, SiEAnimateOptions animate) => MoveTo(start, target, animate);

    private void MoveTo(Point start, Point target, SiEAnimateOptions animate)
    {
      Duration duration = new Duration(System.TimeSpan.FromMilliseconds(animate == SiEAnimateOptions.Both ? 200 : 0));
      _transform.BeginAnimation(TranslateTransform.XProperty, animate == SiEAnimateOptions.Both ? new DoubleAnimation(start.X, target.X, duration) : null);
      _transform.BeginAnimation(TranslateTransform.YProperty, animate == SiEAnimateOptions.Both ? new DoubleAnimation(start.Y, target.Y, duration) : null);
      _transform.X = target.X;
      _transform.Y = target.Y;
    }
  }
}
