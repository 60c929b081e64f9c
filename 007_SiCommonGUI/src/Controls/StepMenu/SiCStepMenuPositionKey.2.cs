using System;
using System.ComponentModel;
using System.Windows.Markup;
using VelleVan.Consts;
using FenraNo.Position;

namespace SiCommonGUI.Controls.StepMenu
{
  /// <summary>
  /// Is used by the core to locate the menu in the xaml structure. Used by MenuProcessing in core
  /// </summary>
  [ContentProperty("Key")]
  [TypeConverter(typeof(SiCPositionGuiKeyConverter<SiCMenuKey, SiCStepMenuPositionKey>))]
  public class SiCStepMenuPositionKey : MarkupExtension, SiIPositionKey, IFormattable
  {
    /// <summary>
    /// Assigned at most once; see the Key setter.
    /// </summary>
    private SiCMenuKey key; 

    #region constructors

    public SiCStepMenuPositionKey()
    {
    }

    public SiCStepMenuPositionKey(SiCMenuKey key)
    {
      Key = key;
    }

    internal SiCStepMenuPositionKey(SiEMenuTarget target, SiEMenuTargetKind targetKind = SiEMenuTargetKind.Default, string targetId = "")
    {
      Key = new SiCMenuKey(target, targetKind, targetId);
    }

    #endregion

    #region overrides

    /// <summary>
    /// Returns the instance itself, so XAML markup yields this position key.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    #endregion

    #region key

    /// <summary>
    /// Write-once: assigning the same value again is ignored, while assigning a different value
    /// after a non-null key throws. Setting null first leaves the key assignable.
    /// </summary>
    [ConstructorArgument("key")]
    public SiCMenuKey Key
    {
      get
      {
        return key;
      }
      set
      {
        if (key == value)
        {
          return;
        }
        if (key != null)
        {
          throw new InvalidOperationException("Key is always set. Key can only set one time");
        }
        key = value;
      }
    }

    #endregion

    #region default implementations

    public override string ToString()
    {
      return key != null ? key.ToString() : base.ToString();
    }
    #endregion

    /// <summary>
    /// Accepts either a menu key or a position key as the pattern, and any other type never
    /// matches. Exact mode compares with ==; otherwise the pattern's Match is applied to this key.
    /// </summary>
    public bool IsMatchTo(object patternKey, bool compareExact)
    {
      var casted = patternKey as SiCMenuKey;
      if (casted == null)
      {
        var castedPosition = patternKey as SiCStepMenuPositionKey;
        if (castedPosition != null)
        {
          casted = castedPosition.Key;
        }
      }
      if (casted == null) 
      {
        return false;
      }
      if(compareExact)
      {
        return casted == Key;
      }
      return Key != null && casted.Match(Key);//we need the 'not-null' condition for matching unnamed menus
    }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    /// <returns>
    /// Zeichenfolgendarstellung des Werts der aktuellen Instanz im angegebenen Format.
    /// </returns>
    /// <param name="format">The format to use.-or- A null reference (Nothing in Visual Basic) to use the default format defined for the type of the <see cref="T:System.IFormattable"/> implementation. </param><param name="formatProvider">The provider to use to format the value.-or- A null reference (Nothing in Visual Basic) to obtain the numeric format information from the current locale setting of the operating system. </param><filterpriority>2</filterpriority>
    public string ToString(string format, IFormatProvider formatProvider)
    {
      // Without a key, falls back to the type name and ignores the format arguments.
      return key != null ? key.ToString(format, formatProvider) : base.ToString();
    }
  }
}
