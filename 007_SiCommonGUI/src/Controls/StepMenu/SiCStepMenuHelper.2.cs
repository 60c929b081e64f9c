/*
 * Resolves step-menu item proxies, menu proxies and menu keys from loosely typed command
 * parameters or from an element's DataContext. Each getter tries a cast, logs an error only when
 * development logging is enabled, and returns null instead of throwing on a type mismatch. The
 * FrameworkElement overload also throws for a null element. GetStepMenuKey chains these steps: a
 * SiCMenuKey is returned as is, otherwise the menu is resolved and its key is read from its
 * position key, giving null as soon as any step fails.
 */
using System;
using System.Windows;
using VelleVan.Consts;
using FenraNo.Diagnostics;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
  internal static class SiCStepMenuHelper
  {
    /// <summary>
    /// Returns the item's MenuItemFunction boxed as object, or null for anything that is not an
    /// item proxy, including null input.
    /// </summary>
    public static Func<Object, Object> MenuItemFunctionGetter = f =>
    {
      var stepMenuItem = (f as SiCStepMenuItemProxy<SiEMenuItemFunction>);
      if (stepMenuItem != null)
      {
        return stepMenuItem.MenuItemFunction;
      }
      return null;
    };

    internal static SiCStepMenuItemProxy<SiEMenuItemFunction> GetStepMenuItem(object parameter)
    {
      var stepMenuItem = parameter as SiCStepMenuItemProxy<SiEMenuItemFunction>;
      if (stepMenuItem == null)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCDebugHelper.Error("SiCStepMenuCommandBase: parameter is not a SiCStepMenuItemProxy<SiEMenuItemFunction>");
        }
        return null;
      }
      return stepMenuItem;
    }
    internal static SiCStepMenuItemProxy<SiEMenuItemFunction> GetStepMenuItem(FrameworkElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }

      var stepMenuItem = element.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;
      if (stepMenuItem == null)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCDebugHelper.ErrorWithSource(element, "SiCStepMenuCommandBase: element.DataContext is not a SiCStepMenuItemProxy<SiEMenuItemFunction>");
        }
        return null;
      }
      return stepMenuItem;
    }

    internal static SiCStepMenuProxy<SiEMenuItemFunction> GetStepMenu(object parameter)
    {
      if (parameter is SiCStepMenuItemProxy<SiEMenuItemFunction>)
      {
        // An item parameter is replaced by its Parent, so a command bound to an item still reaches
        // the menu that contains it.
        parameter = ((SiCStepMenuItemProxy<SiEMenuItemFunction>) parameter).Parent;
      }
      var stepMenu = parameter as SiCStepMenuProxy<SiEMenuItemFunction>;
      if (stepMenu == null)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCDebugHelper.Error("SiCStepMenuCommandBase: parameter is or has not a SiCStepMenuProxy<SiEMenuItemFunction>");
        }
        return null;
      }
      return stepMenu;
    }

    internal static SiCMenuKey GetStepMenuKey(object parameter)
    {
      if (parameter is SiCMenuKey)
      {
        return (SiCMenuKey)parameter;
      }
      // Falls back through GetStepMenu, so an item resolves through its parent, for example item →
      // Parent menu → GuiElementKey as SiCStepMenuPositionKey → Key.
      return GetStepMenuKey(GetStepMenu(parameter));
    }
    internal static SiCMenuKey GetStepMenuKey(SiCStepMenuProxy<SiEMenuItemFunction> menu)
    {
      if (menu == null)
      {
        return null;
      }
      // Only a SiCStepMenuPositionKey yields a key; any other GuiElementKey type gives null.
      var posKey = menu.GuiElementKey as SiCStepMenuPositionKey;
      if (posKey == null)
      {
        return null;
      }

      return posKey.Key;
    }
  }
}
