using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using VelleVan.Consts;

namespace VelleVan
{
    /// <summary>
    /// Converts the data classes from and to their native records (rt). A record holds the
    /// public fields of the class, base class first, each at its natural alignment: a string as
    /// a pointer to UTF-16 text, IntPtr as a pointer, bool in 1 byte, bool? in 2 (has value,
    /// value), int, uint, float and enums in 4, long, ulong and double in 8, a class inline, a list or array as a
    /// pointer to its elements (each laid out as a field, one after the other) followed by the
    /// int count. The data bases (SiSItemInfoBase, SiSPortalItemInfoBase) are polymorphic
    /// native classes: their records begin with the
    /// 8-byte vtable pointer, which is left alone.
    /// </summary>
    internal static unsafe class SiCRTConverter
    {
        /// <summary>
        /// The field values of the native record at pRecord, laid out for the type of data.
        /// </summary>
        internal static object[] to_rt(this SiSItemInfoBase data, void* pRecord)
        {
            return Values(data.GetType(), (byte*)pRecord);
        }

        /// <summary>
        /// Sets the fields of data to the values that to_rt read; returns data.
        /// </summary>
        internal static T from_rt<T>(this T data, object[] rt) where T : SiSItemInfoBase
        {
            return Assign(data, rt);
        }

        internal static object[] Values(Type type, byte* pRecord)
        {
            List<KeyValuePair<FieldInfo, int>> layout = Layout(type, out int size, out int align);
            object[] values = new object[layout.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Read(layout[i].Key.FieldType, pRecord + layout[i].Value);
            }
            return values;
        }

        /// <summary>
        /// Size of the native record of the type.
        /// </summary>
        internal static int SizeOf(Type type)
        {
            return Size(type, out int align);
        }

        internal static T Assign<T>(T data, object[] values)
        {
            List<FieldInfo> fields = Fields(data.GetType());
            for (int i = 0; i < values.Length; i++)
            {
                fields[i].SetValue(data, values[i]);
            }
            return data;
        }

        /// <summary>
        /// Writes data into the native record at pRecord, laid out for type (a nested record's
        /// declared type; the top-level record's own type when none is given); strings are
        /// allocated with Marshal.StringToHGlobalUni and belong to the record's owner.
        /// </summary>
        internal static void Write(object data, void* pRecord, Type type = null)
        {
            foreach (KeyValuePair<FieldInfo, int> field in Layout(type ?? data.GetType(), out int size, out int align))
            {
                Write(field.Key.FieldType, field.Key.GetValue(data), (byte*)pRecord + field.Value);
            }
        }

        private static bool HasVTable(Type type)
        {
            return typeof(SiSItemInfoBase).IsAssignableFrom(type) || typeof(SiSPortalItemInfoBase).IsAssignableFrom(type);
        }

        private static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = type.BaseType == typeof(object) ? new List<FieldInfo>() : Fields(type.BaseType);
            fields.AddRange(type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return fields;
        }

        private static List<KeyValuePair<FieldInfo, int>> Layout(Type type, out int size, out int align)
        {
            List<KeyValuePair<FieldInfo, int>> layout = new List<KeyValuePair<FieldInfo, int>>();
            size = HasVTable(type) ? sizeof(void*) : 0;
            align = HasVTable(type) ? sizeof(void*) : 1;
            foreach (FieldInfo field in Fields(type))
            {
                int fieldSize = Size(field.FieldType, out int fieldAlign);
                size = (size + fieldAlign - 1) / fieldAlign * fieldAlign;
                layout.Add(new KeyValuePair<FieldInfo, int>(field, size));
                size += fieldSize;
                align = Math.Max(align, fieldAlign);
            }
            size = (size + align - 1) / align * align;
            return layout;
        }

        private static int Size(Type type, out int align)
        {
            if (type == typeof(string) || type == typeof(double) || type == typeof(IntPtr) || type == typeof(long) || type == typeof(ulong))
            {
                align = 8;
                return 8;
            }
            if (Element(type) != null)
            {
                align = 8;
                return 16;
            }
            if (type == typeof(bool) || type == typeof(bool?))
            {
                align = 1;
                return type == typeof(bool) ? 1 : 2;
            }
            if (type == typeof(int) || type == typeof(uint) || type == typeof(float) || type.IsEnum)
            {
                align = 4;
                return 4;
            }
            if (!type.IsClass || type.Assembly != typeof(SiCRTConverter).Assembly)
            {
                throw new NotSupportedException(string.Format("{0} has no native record layout", type));
            }
            Layout(type, out int size, out align);
            return size;
        }

        private static object Read(Type type, byte* p)
        {
            if (type == typeof(string))
            {
                return Marshal.PtrToStringUni(*(IntPtr*)p);
            }
            if (type == typeof(double))
            {
                return *(double*)p;
            }
            if (type == typeof(IntPtr))
            {
                return *(IntPtr*)p;
            }
            if (type == typeof(long))
            {
                return *(long*)p;
            }
            if (type == typeof(ulong))
            {
                return *(ulong*)p;
            }
            if (type == typeof(bool))
            {
                return *p != 0;
            }
            if (type == typeof(bool?))
            {
                return p[0] != 0 ? (bool?)(p[1] != 0) : null;
            }
            if (type == typeof(uint))
            {
                return *(uint*)p;
            }
            if (type == typeof(float))
            {
                return *(float*)p;
            }
            if (type == typeof(int))
            {
                return *(int*)p;
            }
            if (type.IsEnum)
            {
                return System.Enum.ToObject(type, *(int*)p);
            }
            Type element = Element(type);
            if (element != null)
            {
                int stride = Stride(element);
                byte* pElements = *(byte**)p;
                System.Collections.IList list = type.IsArray ? Array.CreateInstance(element, *(int*)(p + 8)) : (System.Collections.IList)Activator.CreateInstance(type);
                for (int i = 0; i < *(int*)(p + 8); i++)
                {
                    object item = Read(element, pElements + i * stride);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            return Assign(Activator.CreateInstance(type), Values(type, p));
        }

        private static void Write(Type type, object value, byte* p)
        {
            if (type == typeof(string))
            {
                *(IntPtr*)p = Marshal.StringToHGlobalUni((string)value);
            }
            else if (type == typeof(double))
            {
                *(double*)p = (double)value;
            }
            else if (type == typeof(IntPtr))
            {
                *(IntPtr*)p = (IntPtr)value;
            }
            else if (type == typeof(long))
            {
                *(long*)p = (long)value;
            }
            else if (type == typeof(ulong))
            {
                *(ulong*)p = (ulong)value;
            }
            else if (type == typeof(bool))
            {
                *p = (byte)((bool)value ? 1 : 0);
            }
            else if (type == typeof(bool?))
            {
                p[0] = (byte)(value != null ? 1 : 0);
                p[1] = (byte)(value != null && (bool)value ? 1 : 0);
            }
            else if (type == typeof(float))
            {
                *(float*)p = (float)value;
            }
            else if (type == typeof(int) || type == typeof(uint) || type.IsEnum)
            {
                *(int*)p = (int)Convert.ToInt64(value);
            }
            else if (Element(type) != null)
            {
                System.Collections.IList list = (System.Collections.IList)value;
                if (list != null && list.Count > 0)
                {
                    int stride = Stride(Element(type));
                    byte* pElements = (byte*)SiCRTMessageLayout.Alloc(list.Count * stride);
                    for (int i = 0; i < list.Count; i++)
                    {
                        Write(Element(type), list[i], pElements + i * stride);
                    }
                    *(byte**)p = pElements;
                    *(int*)(p + 8) = list.Count;
                }
            }
            else if (value != null)
            {
                Write(value, p, type);
            }
        }

        /// <summary>
        /// The element type of a list or array; null for other types.
        /// </summary>
        private static Type Element(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        private static int Stride(Type element)
        {
            int size = Size(element, out int align);
            return (size + align - 1) / align * align;
        }
    }
}
