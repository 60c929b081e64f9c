using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using SiCommonGUI.Helpers;
using VelleVan.Consts;
using FenraNo.Base;

namespace SiCommonGUI.Data
{
    /// <summary>
    /// GUI flavour of the dynamic object. It leaves message-action fields out of the top-level
    /// field set, honours ignore attributes, builds defaults from SiCGuiModelAttribute, and merges
    /// nested item infos according to their own message action.
    /// </summary>
    class SiCDynamicGuiObject : SiCDynamicObject
    {
        /// <summary>
        /// Fields of type SiEMessageAction are skipped, so an item's action marker is never handled
        /// as an ordinary data field at this level.
        /// </summary>
        protected override IEnumerable<FieldInfo> GetFields(Type type)
        {
            foreach (var fi in base.GetFields(type))
            {
                if (fi.FieldType != typeof(SiEMessageAction))
                {
                    yield return fi;
                }
            }
        }

        /// <summary>
        /// This calls base.GetFields directly rather than GetFields, so SiEMessageAction fields
        /// stay in the set that InnerUpdate walks on nested items.
        /// </summary>
        protected override IEnumerable<FieldInfo> GetInnerFields(Type type)
        {
            foreach (var fi in base.GetFields(type))
            {
                yield return fi;
            }
        }

        protected override bool CalculateUpdateValue(FieldInfo fi, ref object value)
        {
            //
            // while creating a message from GUI some message fields should not be set with the value from
            // the gui model but from the logic object.
            // e.g. some finalization system state variables are only set to values or NULL from host lua logic
            // the gui logic object finalizationSystemInstallModelObject must not set them to values because some
            // user may activates focus and set a value which is not determined by host lua.
            //
            if ((value is string) && SiSStringTemplates.IsIgnore((string)value))
            {
                return false;
            }

            //
            // do not set the value if the GUI model object field is annotated with ignore
            //
            object[] attributes = fi.GetCustomAttributes(typeof(SiCIgnoreValueAttribute), true);
            // An attribute on the field itself wins. The attribute on the field's type is
            // consulted only when the field carries none.
            if (0 == attributes.Length)
            {
                attributes = fi.FieldType.GetCustomAttributes(typeof(SiCIgnoreValueAttribute), true);
            }
            // Exactly one attribute must be found. When none or several are found, no ignore value
            // applies and the decision passes to the base class.
            if (1 == attributes.Length)
            {
                SiCIgnoreValueAttribute attribute = attributes[0] as SiCIgnoreValueAttribute;
                SiCIgnoreValueAttribute castAttribute = attribute;
                if (null != castAttribute && object.Equals(castAttribute.Value, value))
                {
                    // Returning false tells InnerUpdate to keep the old field value instead of the
                    // incoming one.
                    return false;
                }
            }

            return base.CalculateUpdateValue(fi, ref value);
        }

        protected override object GetDefaultValue(Type dataType, FieldInfo fi)
        {
            object[] attributes = fi.GetCustomAttributes(typeof(SiCGuiModelAttribute), true);
            if (0 == attributes.Length)
            {
                attributes = fi.FieldType.GetCustomAttributes(typeof(SiCGuiModelAttribute), true);
            }
            if (1 == attributes.Length)
            {
                SiCGuiModelAttribute attribute;
                if (null != (attribute = attributes[0] as SiCGuiModelAttribute))
                {
                    //
                    // create an instance from value given with it's attribute description
                    //
                    object typeOrName = attribute.TypeOrName;
                    // TypeOrName may be a Type or a type name string. Because throwOnError is
                    // true, a name that cannot be resolved throws instead of yielding null.
                    Type type = (typeOrName as Type) ?? Type.GetType((string)typeOrName, true);
                    object param = attribute.Parameter;
                    if (null != param)
                    {
                        //
                        // convert the parameter value to the given data type
                        // and return the value
                        //
                        TypeConverter converter;
                        // If the attribute names a TypeConverter, that converter is instantiated
                        // and used. Otherwise the converter registered for the type converts the
                        // parameter.
                        if (typeof(TypeConverter).IsAssignableFrom(type))
                        {
                            converter = (TypeConverter)Activator.CreateInstance(type);
                        }
                        else
                        {
                            converter = TypeDescriptor.GetConverter(type);
                        }
                        // Invariant culture makes a parameter such as "1.5" convert the same way
                        // under every UI culture.
                        return converter.ConvertFrom(null, CultureInfo.InvariantCulture, param);
                    }
                    else
                    {
                        // Without a parameter, the type needs a public parameterless constructor.
                        return Activator.CreateInstance(type);
                    }
                }
            }

            return base.GetDefaultValue(dataType, fi);
        }

        /// <summary>
        /// Only SiSItemInfoBase instances count as nested values. Null gives false.
        /// </summary>
        protected override bool HasInnerValue(object value)
        {
            if (null != value)
            {
                SiSItemInfoBase itemInfoValue = value as SiSItemInfoBase;
                if (null != itemInfoValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A list counts as nested when at least one entry is a SiSListItemInfoBase. An empty list,
        /// or one holding only other values, is treated as a plain value.
        /// </summary>
        protected override bool HasInnerValueList(object value)
        {
            bool hasInnerValue = false;
            System.Collections.IList list = value as System.Collections.IList;
            if (null != list)
            {
                foreach (object entry in list)
                {
                    SiSListItemInfoBase liInfo = entry as SiSListItemInfoBase;
                    if (null != liInfo)
                    {
                        hasInnerValue = true;
                        break;
                    }
                }
            }
            return hasInnerValue;
        }


        /// <summary>
        /// The cast requires newValue to be a SiSItemInfoBase. Create and Delete replace the old
        /// value with the new one, Update merges field by field, and any other action keeps the old
        /// value.
        /// </summary>
        protected override object UpdateInnerValue(object newValue, object oldValue)
        {
            SiSItemInfoBase newLiInfo = (SiSItemInfoBase)newValue;
            switch (newLiInfo.eMsgAction)
            {
                case SiEMessageAction.Create:
                    oldValue = newValue;
                    // no need to do future actions here because gui must call 
                    // an update method to let the view know about the change
                    break;
                case SiEMessageAction.Delete:
                    oldValue = newValue;
                    // no need to do future actions here because gui must call 
                    // an update method to let the view know about the change
                    break;
                case SiEMessageAction.Update:
                    oldValue = InnerUpdate(newValue, oldValue);
                    break;
                default:
                    break;
            }
            return oldValue;
        }

        /// <summary>
        /// Returns null unless both values are lists. Entries are merged by position: new entry i
        /// is merged with old entry i, and new entries beyond the old count are appended.
        /// </summary>
        protected override object UpdateInnerValueList(object newValue, object oldValue)
        {
            System.Collections.IList iNewValue = newValue as System.Collections.IList;
            System.Collections.IList iOldValue = oldValue as System.Collections.IList;

            object result = null;

            if(null != iNewValue && null != iOldValue)
            {
                System.Collections.Generic.List<int> indexToDel = new System.Collections.Generic.List<int>();
                System.Collections.IList tmpList = SiCDeepCopyHelper.DeepCopy(iOldValue);

                foreach (object item in iNewValue)
                {
                    // determine index we are currently working on
                    int currentIndex = iNewValue.IndexOf(item);

                    // check for existing entry at our current index
                    if (currentIndex > iOldValue.Count - 1 || iOldValue.Count == 0)
                    {
                        // if none given at our current index we just add the new item
                        tmpList.Add(item);
                    }
                    else
                    {
                        // if given update our item against the existing entry
                        object oldEntry = iOldValue[currentIndex];
                        tmpList[currentIndex] = InnerUpdate(item, oldEntry);
                    }

                    // if we got a delete message we need to store positions because we need to delete the message
                    SiSListItemInfoBase guiField = (SiSListItemInfoBase)item;
                    if (guiField.eMsgAction.Equals(SiEMessageAction.Delete))
                    {
                        // Delete entries are still merged first. They are removed only after the
                        // loop, so the positions used during merging stay valid.
                        indexToDel.Add(currentIndex);
                    }
                }

                // we are iterating backwards on newlist and deleted items as we 
                // need to access the index positions -> we need to take care of items 
                // with lower index value 
                // only delete while the index to del is within the length of the tmplist
                for (int idx = indexToDel.Count; idx >= 1 && tmpList.Count >= indexToDel[idx - 1]; idx--)
                {
                    tmpList.RemoveAt(indexToDel[idx - 1]);
                }

                result = tmpList;
            }

            return result;
        }


        /// <summary>
        /// Executes that actual update on the concrete type
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="oldValue"></param>
        /// <returns></returns>
        private object InnerUpdate(object newValue, object oldValue)
        {
            // The merge writes into the incoming object. The result is the new value with selected
            // fields overwritten from the old one.
            object outValue = newValue;

            IEnumerable<FieldInfo> myFi = GetInnerFields(newValue.GetType());
            foreach (FieldInfo fi in myFi)
            {
                object m_value;
                object instanceFieldValue = m_value = fi.GetValue(newValue);
                // if fields are item info instances or lists to iterate them
                if (HasInnerValue(instanceFieldValue))
                {
                    object innerValue = UpdateInnerValue(instanceFieldValue, fi.GetValue(oldValue));
                    // store the field value of the newly calculated object into our "copy" object
                    fi.SetValue(outValue, innerValue);
                }
                else
                {
                    // if we have lists we execute updateInnerValues (which will delegate further updates)
                    if (HasInnerValueList(instanceFieldValue))
                    {
                        object innerValueList = UpdateInnerValueList(instanceFieldValue, fi.GetValue(oldValue));
                        // store the field value of the newly calculated object into our "copy" object
                        fi.SetValue(outValue, innerValueList ?? instanceFieldValue);
                    }
                    else
                    {
                        //
                        // set the value depending on the model filter state
                        //
                        if (false == CalculateUpdateValue(fi, ref m_value))
                        {
                            // Filtered fields keep the old value. All other plain fields keep the
                            // incoming value already held by outValue.
                            fi.SetValue(outValue, fi.GetValue(oldValue));
                        }
                    }
                }
            }

            return outValue;
        }
    }
}
