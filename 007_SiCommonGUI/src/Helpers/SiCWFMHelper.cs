using System;
using System.Reflection;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Finds the workflow command that a level class holds for an action.
    /// </summary>
    public static class SiCWFMHelper
    {
        /// <summary>
        /// Returns the public static field of the level whose type is commandType and whose Action
        /// equals the given action; null when the level holds none.
        /// </summary>
        public static object Get(Type level, Type commandType, object action)
        {
            PropertyInfo actionProperty = commandType.GetProperty("Action");

            foreach (FieldInfo field in level.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.FieldType != commandType)
                {
                    continue;
                }

                object command = field.GetValue(null);

                if (command != null && Equals(actionProperty.GetValue(command, null), action))
                {
                    return command;
                }
            }

            return null;
        }
    }
}
