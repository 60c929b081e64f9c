// Stands in for the System.Windows.Interactivity library: behaviors and trigger actions attached to an element through Interaction.Behaviors.
using System.Collections.Specialized;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
  public abstract class Behavior : Animatable
  {
    public DependencyObject AssociatedObject { get; private set; }

    public void Attach(DependencyObject dependencyObject)
    {
      AssociatedObject = dependencyObject;
      OnAttached();
    }

    public void Detach()
    {
      OnDetaching();
      AssociatedObject = null;
    }

    /// <summary>Called once the behavior is attached to AssociatedObject.</summary>
    protected virtual void OnAttached() { }

    /// <summary>Called before the behavior leaves AssociatedObject.</summary>
    protected virtual void OnDetaching() { }

    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
  }

  public abstract class Behavior<T> : Behavior where T : DependencyObject
  {
    public new T AssociatedObject => (T)base.AssociatedObject;
  }

  /// <summary>The behaviors of one element: a behavior added is attached to it, a behavior removed is detached.</summary>
  public class BehaviorCollection : FreezableCollection<Behavior>
  {
    public BehaviorCollection(DependencyObject owner)
    {
      ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
      {
        foreach (Behavior behavior in e.OldItems ?? new Behavior[0])
          behavior.Detach();
        foreach (Behavior behavior in e.NewItems ?? new Behavior[0])
          behavior.Attach(owner);
      };
    }
  }

  public static class Interaction
  {
    private static readonly DependencyProperty BehaviorsProperty =
      DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
      BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
      if (behaviors == null)
      {
        behaviors = new BehaviorCollection(obj);
        obj.SetValue(BehaviorsProperty, behaviors);
      }
      return behaviors;
    }
  }

  public abstract class TriggerAction<T> : Behavior where T : DependencyObject
  {
    public new T AssociatedObject => (T)base.AssociatedObject;

    /// <summary>Runs the action when its trigger fires.</summary>
    protected abstract void Invoke(object parameter);
  }
}
