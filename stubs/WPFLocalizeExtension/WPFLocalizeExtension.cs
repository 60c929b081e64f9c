// Stands in for the WPFLocalizeExtension library: the localization culture and the markup extension that binds a property to a resource key.
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace WPFLocalizeExtension.Engine
{
  public class LocalizeDictionary
  {
    public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

    public CultureInfo Culture { get; set; } = Thread.CurrentThread.CurrentUICulture;
  }
}

namespace WPFLocalizeExtension.Extensions
{
  /// <summary>Gives a property the resource found under Key and remembers which extension each property is bound to.</summary>
  public class LocExtension : MarkupExtension
  {
    private static readonly ConditionalWeakTable<DependencyObject, System.Collections.Generic.Dictionary<string, LocExtension>> _bound =
      new ConditionalWeakTable<DependencyObject, System.Collections.Generic.Dictionary<string, LocExtension>>();

    public LocExtension() { }

    public LocExtension(string key) => Key = key;

    /// <summary>Full key, as "Assembly:Dictionary:Key" or the key alone.</summary>
    public string Key { get; set; }

    /// <summary>The resource key part of Key.</summary>
    public string ResourceIdentifierKey => Key?.Substring(Key.LastIndexOf(':') + 1);

    public static LocExtension GetBoundExtension(DependencyObject target, string property)
    {
      return _bound.TryGetValue(target, out var extensions) && extensions.TryGetValue(property, out LocExtension extension) ? extension : null;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
      if (target?.TargetObject is DependencyObject element && target.TargetProperty is DependencyProperty property)
        _bound.GetOrCreateValue(element)[property.Name] = this;
      return Application.Current?.TryFindResource(ResourceIdentifierKey) ?? Key;
    }
  }
}

// The program imports WPFLocalizeExtension.Values and calls nothing from it; NamespaceDoc only makes the namespace exist.
namespace WPFLocalizeExtension.Values
{
  internal static class NamespaceDoc { }
}
