/*
 * Resolves step-menu command parameters into an item proxy, its parent menu proxy, or that menu's
 * SiCMenuKey, all typed on SiEMenuItemFunction. A failed cast returns null and logs an error when
 * development logging is on; only a null element throws. GetStepMenuKey goes through GetStepMenu,
 * so an item parameter yields the key of its Parent menu.
 */
using System;
using System.Windows;


using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;

using FenraNo.EvaluationCard;
using FenraNo.EvaluationCard.Converters;
using FenraNo.StepMenu;
using FenraNo.StepMenu.Converters;


using FenraNo.Diagnostics;
using FenraNo;

namespace SiCommonGUI.Controls.StepMenu
{
    internal static class SiCStepMenuHelper
    {
        /// <summary>
        /// Returns the MenuItemFunction of an item proxy, or null for any other object, including
        /// null.
        /// </summary>
        public static Func<Object, Object> MenuItemFunctionGetter = f =>
        {
            var menuItem = f as SiCStepMenuItemProxy<VelleVan.Consts.SiEMenuItemFunction>;
            return menuItem == null ? null : menuItem.MenuItemFunction;
            };

        internal static SiCStepMenuItemProxy<SiEMenuItemFunction> GetStepMenuItem(Object parameter)
        {
            SiCStepMenuItemProxy<SiEMenuItemFunction> item = parameter as SiCStepMenuItemProxy<SiEMenuItemFunction>;
            if (item == null)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.Error("SiCStepMenuCommandBase: parameter is not a SiCStepMenuItemProxy<SiEMenuItemFunction>");
                }
                return null;
            }
            return item;
        }

        /// <summary>
        /// Reads the proxy from the element's DataContext; a DataContext of another type gives null
        /// and logs the element as source.
        /// </summary>
        internal static SiCStepMenuItemProxy<SiEMenuItemFunction> GetStepMenuItem(FrameworkElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            SiCStepMenuItemProxy<SiEMenuItemFunction> item = element.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;

            if (item == null)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.ErrorWithSource(new SiCCallSiteInfo(), element, "SiCStepMenuCommandBase: element.DataContext is not a SiCStepMenuItemProxy<SiEMenuItemFunction>");
                }
                return null;
            }
            return item;
        }


        /// <summary>
        /// Get StepMenu for Send Command
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        internal static SiCStepMenuProxy<SiEMenuItemFunction> GetStepMenu(Object parameter)
        {
            // An item is replaced by its Parent, so an item and a menu both resolve to the menu; a
            // null Parent gives null below.
            if (parameter is SiCStepMenuItemProxy<SiEMenuItemFunction>)
            {
                parameter = ((SiCStepMenuItemProxy<SiEMenuItemFunction>)parameter).Parent;
            }

            SiCStepMenuProxy<SiEMenuItemFunction> menu = parameter as SiCStepMenuProxy<SiEMenuItemFunction>;

            if (menu == null)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.Error("SiCStepMenuCommandBase: parameter is or has not a SiCStepMenuProxy<SiEMenuItemFunction>");
                }
                return null;
            }
            return menu;
        }



        /// <summary>
        /// A SiCMenuKey is returned as it is; anything else goes through GetStepMenu, which may log
        /// before null is returned.
        /// </summary>
        internal static SiCMenuKey GetStepMenuKey(Object parameter)
        {
            if (parameter is SiCMenuKey)
            {
                return (SiCMenuKey)parameter;
            }

            return GetStepMenuKey(GetStepMenu(parameter));
        }

        internal static SiCMenuKey GetStepMenuKey(SiCStepMenuProxy<SiEMenuItemFunction> menu)
        {
            if (menu == null)
            {
                return null;
            }

            // Only a SiCStepMenuPositionKey carries a SiCMenuKey; a GuiElementKey of any other
            // type, or none, gives null.
            var menuKey = menu.GuiElementKey as SiCStepMenuPositionKey;
            if (menuKey == null)
            {
                return null;
            }

            return menuKey.Key;
        }
    }
}
