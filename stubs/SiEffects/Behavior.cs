// Stands in for the SiEffects.Behavior namespace of the SiEffects library: effect layers and behaviors as plain WPF effects.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media.Effects;

namespace SiEffects.Behavior
{
  /// <summary>A layer that shows its content with the layer's effect while effects are enabled.</summary>
  public class SiCEffectLayer : ContentControl
  {
    /// <summary>Null until configured; effects are shown unless it is false.</summary>
    public static bool? EffectEnabled { get; set; }

    protected void ApplyEffect(Effect effect) => Effect = EffectEnabled == false ? null : effect;
  }

  public class SiCEffectLayerBlurEffect : SiCEffectLayer
  {
    public SiCEffectLayerBlurEffect() => Loaded += (sender, e) => ApplyEffect(new BlurEffect());
  }

  /// <summary>Blurs its content while the crystal blur is enabled.</summary>
  public class SiCManagedEffectLayerPresenterCrystalBlurEffect : ContentPresenter
  {
    public static bool IsCrystalBlurEffectEnabled { get; set; } = true;

    public SiCManagedEffectLayerPresenterCrystalBlurEffect() => Loaded += (sender, e) => Effect = IsCrystalBlurEffectEnabled ? new BlurEffect() : null;
  }

  /// <summary>Shows its child with a drop shadow.</summary>
  public class SiCDropShadowDecorator : Decorator
  {
    public SiCDropShadowDecorator() => Effect = new DropShadowEffect();
  }

  /// <summary>Gives the element a drop shadow while attached.</summary>
  public class SiCDropShadowBehavior : Behavior<FrameworkElement>
  {
    protected override void OnAttached() => AssociatedObject.Effect = new DropShadowEffect();

    protected override void OnDetaching() => AssociatedObject.Effect = null;
  }
}
