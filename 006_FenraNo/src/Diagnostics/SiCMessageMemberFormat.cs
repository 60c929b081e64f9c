/*
 * Turns an object's public fields and properties into text through reflection. It produces either
 * a readable dump or, in source-code mode, C#-like statements that rebuild the object and pass it
 * to a POST call. The public MemberToString overloads build a header and footer and hand off to
 * MemberToStringInternal, which sorts members into plain values, nested objects and lists,
 * recursing through ListToString for sequences. IsDefaultValue decides which members to leave out
 * from the verbosity flags, per-name overrides and attribute or constructor baselines. The static
 * registries set through the Add and Set methods are shared by all callers and change the output
 * of every later call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace FenraNo.Diagnostics
{
    public static class SiCMessageMemberFormat
    {
        #region Static Methods and Properties

        /// <summary>
        /// Maps a type to an optional formatter. A null formatter means values of that type are
        /// expanded recursively instead. Keys are checked against a member's declared type when
        /// formatting, and against the value's runtime type when deciding defaults.
        /// </summary>
        private static readonly Dictionary<Type, Func<object, string, string, string>> _additionalParseTypes = new Dictionary<Type, Func<object, string, string, string>>();

        /// <summary>
        /// Compared with a value's ToString text when OmitIgnoreValues is set; a match causes the
        /// value to be omitted.
        /// </summary>
        private static string _ignoreString = string.Empty;

        /// <summary>
        /// Keyed by member name alone, so each entry applies to that name on every type. True
        /// forces the member to be written. False makes it count as a default, so it is omitted
        /// whenever verbosity is not Everything.
        /// </summary>
        private static readonly Dictionary<string, bool> _propertyOutputOverrides = new Dictionary<string, bool>();

        public static void SetIgnoreString(string newValue)
        {
            _ignoreString = newValue;
        }

        public static void SetPropertyOutputOverride(string propertyName, bool alwaysoutput)
        {
            _propertyOutputOverrides[propertyName] = alwaysoutput;
        }

        public static void ResetPropertyOutputOverride(string propertyName)
        {
            _propertyOutputOverrides.Remove(propertyName);
        }

        /// <summary>
        /// A new type is added even with a null formatter. For a type that is already registered, a
        /// null formatter keeps the existing formatter instead of clearing it.
        /// </summary>
        public static void AddAdditionalParseType(Type typeToAdd, Func<object, string, string, string> parseFunction = null)
        {
            if (!_additionalParseTypes.ContainsKey(typeToAdd))
            {
                _additionalParseTypes.Add(typeToAdd, parseFunction);
            }
            else
            {
                if (parseFunction != null)
                {
                    _additionalParseTypes[typeToAdd] = parseFunction;
                }
            }
        }

        /// <summary>
        /// Registers each type with a null formatter and leaves any type already registered, with
        /// its formatter, untouched.
        /// </summary>
        public static void AddAdditionalParseTypeRange(IEnumerable<Type> typesToAdd)
        {
            foreach (Type typeToAdd in typesToAdd)
            {
                if (!_additionalParseTypes.ContainsKey(typeToAdd))
                {
                    _additionalParseTypes.Add(typeToAdd, null);
                }
            }
        }


        public static void RemoveAdditionalParseType(Type TypeToRemove)
        {
            _additionalParseTypes.Remove(TypeToRemove);
        }

        /// <summary>
        /// Bit flags: each Omit flag enables one of the omission tests in IsDefaultValue.
        /// Everything and None are both 0 and switch omission off entirely.
        /// </summary>
        [Flags]
        public enum OutputVerbosity
        {
            Everything = 0,
            OmitNullValues = 1,
            OmitEmptyStrings = 2,
            OmitIgnoreValues = 4,
            OmitNumericDefault = 8,
            OmitBooleanDefault = 16,
            OmitEnumDefault = 32,
            OmitDefaultValues = 64,

            // Which parts of the sending place a message log names.
            eOV_DeclaringType = 128,
            eOV_MethodName = 256,
            eOV_FileName = 512,

            None = 0,
            Verbose = Everything,

            /// <summary>
            /// All seven Omit flags combined, with the value 127; this is the default verbosity of
            /// both MemberToString overloads.
            /// </summary>
            OmitAllDefaults = OmitNullValues | OmitEmptyStrings | OmitIgnoreValues | OmitNumericDefault | OmitBooleanDefault | OmitEnumDefault | OmitDefaultValues,
            Default = OmitAllDefaults
        }

        /// <summary>
        /// Uses the caller's prefix and suffix for each member line, while the header names the
        /// object after its type. In source-code mode the header's declaration ends with a
        /// semicolon, and the footer posts my_&lt;TypeName&gt; and closes the block. Null input
        /// yields an empty string.
        /// </summary>
        public static string MemberToString(object obj, string fieldPrefix, string fieldSuffix, bool sourceCodeMode = false, OutputVerbosity verbosity= OutputVerbosity.OmitAllDefaults )
        {
            StringBuilder sb = new StringBuilder();

            if (obj != null)
            {
                MemberToStringInternal(sb, obj, fieldPrefix, fieldSuffix, GenerateObjectHeader(string.Empty, (sourceCodeMode ? string.Format(";{0}", Environment.NewLine) : Environment.NewLine), obj.GetType().Name, obj.GetType().Name, sourceCodeMode), sourceCodeMode ? string.Format("\tPOST(new _InsertMessageTypeHere_({0}));{1}}}", GetObjectVariableName(obj.GetType().Name), Environment.NewLine) : "", "\t", sourceCodeMode, verbosity);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Works like the other overload but derives the prefix as my_&lt;TypeName&gt;, and the
        /// suffix as a semicolon plus newline in source-code mode or a bare newline otherwise.
        /// Example in source-code mode: a class Point with a parameterless constructor whose public
        /// field X starts at 0 and is now 3. The output is a Point comment block declaring Point
        /// my_Point;, a tab-indented line my_Point.X = 3;, then the POST line and a closing brace.
        /// </summary>
        public static string MemberToString(object obj, bool sourceCodeMode = false, OutputVerbosity verbosity = OutputVerbosity.OmitAllDefaults)
        {
            StringBuilder sb = new StringBuilder();

            if (obj != null)
            {
                MemberToStringInternal(sb, obj, GetObjectVariableName(obj.GetType().Name), sourceCodeMode ? string.Format(";{0}", Environment.NewLine) : string.Format("{0}", Environment.NewLine), GenerateObjectHeader(string.Empty, (sourceCodeMode ? string.Format(";{0}", Environment.NewLine) : string.Format("{0}", Environment.NewLine)), obj.GetType().Name, obj.GetType().Name, sourceCodeMode), sourceCodeMode ? string.Format("\tPOST(new _InsertMessageTypeHere_({0}));{1}}}", GetObjectVariableName(obj.GetType().Name), Environment.NewLine) : "", "\t", sourceCodeMode, verbosity);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes each item of a sequence through MemberToStringInternal and names items by
        /// itemPrefix plus their zero-based index, so with the prefix my_Items the items become
        /// my_Items0, my_Items1 and so on. Items are collected in a separate builder. They are
        /// appended after a line that gives the list name and item count, and only when at least
        /// one item was enumerated, so an empty sequence adds nothing.
        /// </summary>
        static void ListToString(StringBuilder sb, string name, string parentObjectName, object value, IEnumerable ienum, string itemPrefix, string itemSuffix, string indentString, bool sourceCodeMode, OutputVerbosity verbosity)
        {
            if (sb != null && ienum != null)
            {
                StringBuilder sbList = new StringBuilder();
                // Passed to each item header as its trailing text, so the item's declaration line
                // ends with the item suffix followed by a tab.
                string indentItemBeginString = string.Format("{0}\t", itemSuffix);
                sbList.Append(sourceCodeMode ? string.Format(" // {0}{1} = {2} Items: ", itemSuffix, name, GetValueString(value)) : string.Format("Items of {0}", name));

                sbList.Clear();

                int index = 0;

                foreach (object listitem in ienum)
                {
                    string itemName = string.Format("{0}{1}", itemPrefix, index);

                    // A null list item is skipped by MemberToStringInternal but still counts
                    // towards the index.
                    MemberToStringInternal(sbList, listitem, itemName, itemSuffix, GenerateListItemObjectHeader(name, indentString, indentItemBeginString, index, listitem?.GetType().Name, sourceCodeMode), GenerateListItemObjectFooter(itemName, name, itemSuffix, indentString, parentObjectName, sourceCodeMode), string.Format("{0}\t", indentString), sourceCodeMode, verbosity);
                    index++;
                }

                // index equals the number of items enumerated, null items included, and is also
                // printed as the length.
                if (index > 0)
                {
                    sb.Append(sourceCodeMode ? string.Format("{0}// List {1} Length {2} {3}{4}", indentString, name, index, Environment.NewLine, sbList) : string.Format("{0}List {1} Length: {2}:{3}{4}{5}", indentString, name, index, Environment.NewLine, Environment.NewLine, sbList));
                }
            }
        }

        /// <summary>
        /// Core recursion. Strings, enums and value types are written as one line with their type
        /// and quoted value, without the header or footer. Sequences go to ListToString. For any
        /// other object, each public field and property is routed to one of three builders, for
        /// plain values, nested objects and lists. These are emitted in that order between
        /// outputPrefix and outputSuffix. A null object writes nothing.
        /// </summary>
        private static void MemberToStringInternal(StringBuilder sb, object obj, string valuePrefix, string valueSuffix, string outputPrefix, string outputSuffix, string indentString, bool sourceCodeMode, OutputVerbosity verbosity)
        {
            if (obj != null)
            {
                // Enums are value types too, so this test catches every boxed primitive; e.g. an
                // int list item 5 becomes System.Int32: "5" followed by the suffix.
                if (obj is string || obj.GetType().IsEnum || obj.GetType().IsValueType)
                {
                    sb.Append(indentString).Append(obj.GetType()).Append(": \"").Append(obj).Append("\"").Append(valueSuffix);
                }
                else
                {
                    StringBuilder sbValues = new StringBuilder();
                    StringBuilder sbObjects = new StringBuilder();
                    StringBuilder sbLists = new StringBuilder();
                    bool hasChildInformation = false;

                    // Strings were handled above, so only real sequences reach this branch. The
                    // list gets an empty name, and its items are named by index alone.
                    if (obj is IEnumerable)
                    {
                        ListToString(sbLists, string.Empty, valuePrefix, obj, obj as IEnumerable, string.Empty, valueSuffix, indentString, sourceCodeMode, verbosity);
                    }
                    else
                    {
                        // for every member (field or property) of the object
                        foreach (MemberInfo memberInfo in obj.GetType().GetMembers())
                        {
                            // GetMembers returns only public members, and methods, events and
                            // nested types are skipped here.
                            if (memberInfo.MemberType == MemberTypes.Field || memberInfo.MemberType == MemberTypes.Property)
                            {
                                string name = null;
                                object value = null;
                                string typeNameofValue = null;
                                Type type = null;
                                bool wasDefaultValue = false;

                                if (memberInfo.MemberType == MemberTypes.Field)
                                {
                                    FieldInfo fieldInfo = (FieldInfo) memberInfo;
                                    name = fieldInfo.Name;
                                    value = fieldInfo.GetValue(obj);
                                    type = fieldInfo.FieldType;
                                }
                                else if (memberInfo.MemberType == MemberTypes.Property)
                                {
                                    PropertyInfo propertyInfo = (PropertyInfo) memberInfo;
                                    name = propertyInfo.Name;
                                    if (propertyInfo.GetIndexParameters().Length == 0) // do not process indexer properties
                                    {
                                        value = propertyInfo.GetValue(obj, null);
                                    }
                                    // For an indexer the value stays null, so it is judged and
                                    // printed as a null value.
                                    type = propertyInfo.PropertyType;
                                }

                                // by default we don't show some details to no clutter the output so part of the code exists to find out if the output is the default
                                typeNameofValue = GetTypeString(type);
                                if (name != null)
                                {
                                    IEnumerable ienum = value as IEnumerable;
                                    if (ienum == null || value is string) // it is not a list or it is a string and therefore a list of chars
                                    {
                                        // With Everything no member is omitted; otherwise
                                        // IsDefaultValue decides. Lists never reach this test.
                                        wasDefaultValue = verbosity != OutputVerbosity.Everything && IsDefaultValue(value, memberInfo, verbosity);

                                        if (!wasDefaultValue)
                                        {
                                            // Registration is looked up here by the declared
                                            // member type, while IsDefaultValue looks up the
                                            // value's runtime type.
                                            if (_additionalParseTypes.ContainsKey(type))
                                            {
                                                string temp = string.Format("{0}\t", indentString);
                                                if (_additionalParseTypes[type] != null)
                                                {
                                                    // The formatter receives the value, a format
                                                    // pattern, and the member path. The pattern wraps a
                                                    // {0} slot with one extra tab of indent in front and
                                                    // the suffix after it. E.g. with an indent of one
                                                    // tab, a semicolon-and-newline suffix, the prefix
                                                    // my_Order and the member Customer, it gets two
                                                    // tabs, {0}, the suffix, and my_Order.Customer.
                                                    // Blank output adds nothing.
                                                    string output = _additionalParseTypes[type].Invoke(value, string.Format("{0}{{0}}{1}", temp, valueSuffix), string.Format("{0}.{1}", valuePrefix, name));
                                                    if (!string.IsNullOrWhiteSpace(output))
                                                    {
                                                        sbObjects.Append(indentString).Append("// Object ").Append(name).Append(" of type ").Append(type).Append(Environment.NewLine);
                                                        sbObjects.Append(indentString).Append("{").Append(Environment.NewLine);
                                                        sbObjects.Append(output);
                                                        sbObjects.Append(indentString).Append("}").Append(Environment.NewLine);
                                                    }
                                                }
                                                else
                                                {
                                                    // A registered type without a formatter is expanded
                                                    // recursively with a deeper indent. In source-code
                                                    // mode its fields are written against a variable
                                                    // my_<member name>, which the footer then assigns to
                                                    // the parent member.
                                                    MemberToStringInternal(sbObjects, value, sourceCodeMode ? GetObjectVariableName(name) : string.Empty, valueSuffix, GenerateObjectHeader(indentString, valueSuffix, name, typeNameofValue, sourceCodeMode), GenerateObjectFooter(indentString, valuePrefix, valueSuffix, name, sourceCodeMode), temp, sourceCodeMode, verbosity);
                                                }
                                            }
                                            else
                                            {
                                                // then we add the name value pair to the output
                                                sbValues.Append(sourceCodeMode ? string.Format("{0}{1}.{2} = {3}{4}", indentString, valuePrefix, name, GetValueString(value), valueSuffix) : string.Format("{0}{1} = {2}{3}", indentString, name, value, valueSuffix));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Lists are never tested for defaults. In source-code mode
                                        // their items are named my_<member name><index> and added
                                        // to the parent variable through the item footer.
                                        ListToString(sbLists, name, valuePrefix, value, ienum, sourceCodeMode ? GetObjectVariableName(name) : string.Empty, valueSuffix, indentString, sourceCodeMode, verbosity);
                                    }
                                }

                                // Any member not judged default, every list member included, marks
                                // the object as having something to show.
                                if (!hasChildInformation && !wasDefaultValue)
                                {
                                    hasChildInformation = true;
                                }
                            }
                        }
                    }

                    // Nothing is written, not even the header and footer, when no value line,
                    // nested object or list text was collected.
                    if ((sbValues.Length > 0 && hasChildInformation) || (sbObjects.Length + sbLists.Length > 0))
                    {
                        sb.Append(outputPrefix);
                        sb.Append(sbValues.ToString());
                        sb.Append(sbObjects.ToString());
                        sb.Append(sbLists.ToString());
                        sb.Append(outputSuffix);
                    }
                }
            }
        }

        /// <summary>
        /// Source-code mode opens a block with a type comment and a declaration of
        /// my_&lt;memberName&gt;. E.g. with an indent of one tab, member Customer, type Person and
        /// a semicolon-and-newline suffix, it gives the comment line, a tab and an opening brace,
        /// then two tabs and Person my_Customer;. The readable mode writes a blank line and then
        /// Object Customer of Type Person:.
        /// </summary>
        private static string GenerateObjectHeader(string indentString, string valueSuffix, string memberName, string typeNameofValue, bool sourceCodeMode)
        {
            StringBuilder sb = new StringBuilder();

            if (sourceCodeMode)
            {
                // Generate object declaration
                sb.Append(indentString).Append("// Object of type ").AppendLine(typeNameofValue);
                sb.Append(indentString).AppendLine("{");
                sb.Append("\t").Append(indentString).Append(typeNameofValue).Append(" ").Append(GetObjectVariableName(memberName)).AppendLine(valueSuffix);
            }
            else
            {
                sb.AppendLine();
                sb.Append(indentString).Append("Object ").Append(memberName).Append(" of Type ").Append(typeNameofValue).AppendLine(":");
            }

            return sb.ToString();
        }

        /// <summary>
        /// In source-code mode this assigns the finished nested variable to the parent member, e.g.
        /// my_Order.Customer = my_Customer followed by the suffix, then closes the block opened by
        /// GenerateObjectHeader. The readable mode only ends the section with a newline.
        /// </summary>
        static string GenerateObjectFooter(string indentString, string valuePrefix, string valueSuffix, string name, bool sourceCodeMode)
        {
            StringBuilder sb = new StringBuilder();

            if (sourceCodeMode)
            {
                // Add the object to the parent
                sb.AppendLine();
                sb.Append("\t").Append(indentString).Append(valuePrefix).Append(".").Append(name).Append(" = ").Append(GetObjectVariableName(name)).Append(valueSuffix);

                // Close the object
                sb.Append(indentString).AppendLine("}");
            }
            else
            {
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Example in source-code mode with the list Items, index 2 and type Person: an opening
        /// brace, a comment Items Item 2, and Person my_Items2 followed by joinStr. For a null item
        /// typeName is null, but a null item writes nothing, so this header is never appended.
        /// </summary>
        static string GenerateListItemObjectHeader(string name, string indentString, string joinStr, int index, string typeName, bool sourceCodeMode)
        {
            StringBuilder sb = new StringBuilder();

            if (sourceCodeMode)
            {
                // Generate list item object declaration
                sb.Append(indentString).AppendLine("{");
                sb.Append("\t").Append(indentString).Append("// ").Append(name).Append(" Item ").AppendLine(index.ToString());
                sb.Append("\t").Append(indentString).Append(typeName).Append(" ").Append(GetObjectVariableName(name)).Append(index).AppendLine(joinStr);
            }
            else
            {
                sb.Append(indentString).Append(" ").Append(name).Append(" Item #").Append(index).Append(":").AppendLine(joinStr);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds the finished item to the parent list through AddTail, e.g.
        /// my_Order.Items.AddTail(my_Items2), then closes the item block. Here
        /// parentObjectVariableName is the enclosing object's prefix.
        /// </summary>
        static string GenerateListItemObjectFooter(string listItemVariableName, string listObjectName, string itemSuffix, string indentString, string parentObjectVariableName, bool sourceCodeMode)
        {
            StringBuilder sb = new StringBuilder();

            if (sourceCodeMode)
            {
                // Add the list item object to the parent
                sb.AppendLine();

                sb.Append("\t").Append(indentString).Append(parentObjectVariableName).Append(".").Append(listObjectName).Append(".AddTail(").Append(listItemVariableName).Append(")").Append(itemSuffix);

                // Close the object
                sb.Append(indentString).AppendLine("}");
            }
            else
            {
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Example: Customer becomes my_Customer. The same rule names both declarations and
        /// references, so headers and footers agree.
        /// </summary>
        private static string GetObjectVariableName(string name)
        {
            return string.Format("my_{0}", name);
        }

        /// <summary>
        /// Non-generic types give their simple name. Generic types have the arity marker stripped
        /// and their arguments rendered recursively, e.g. Dictionary&lt;string, List&lt;int&gt;&gt;
        /// becomes Dictionary&lt;String, List&lt;Int32&gt;&gt;.
        /// </summary>
        private static string GetTypeString(Type type)
        {
            string fullTypeString = string.Empty;

            if (type.IsGenericType)
            {
                var reg = new Regex(@"(.*)`[0-9]+");  // Remove generatic type symbols (i.e. `1 for 1 generic)

                var parentTypeString = reg.Match(type.Name).Groups[1].Value;
                var childTypeString = string.Join(", ", type.GenericTypeArguments.Select(GetTypeString));

                fullTypeString = parentTypeString + "<" + childTypeString + ">";
            }
            else
            {
                fullTypeString = type.Name;
            }

            return fullTypeString;
        }

        /// <summary>
        /// Renders values for source-code assignments: null becomes &lt;NULL&gt;, booleans become
        /// true or false, and strings are wrapped in double quotes. Other values use the invariant
        /// culture, so 1.5 prints as 1.5 under any current culture.
        /// </summary>
        private static string GetValueString(object value)
        {
            string valueString;

            if (value == null)
            { 
                valueString = "<NULL>";
            }
            else if (value is bool)
            {
                // Need to have lower case for booleans in c#
                valueString = Convert.ToString(value, CultureInfo.InvariantCulture).ToLower();
            }
            else if (value is string)
            {
                valueString = string.Format("\"{0}\"", value);
            }
            else 
            {
                valueString = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
 
            return valueString;
        }
        /// <summary>
        /// Returns true when a member's value should be left out. A name override wins outright,
        /// and a null value is omitted only under OmitNullValues. A value whose runtime type is
        /// registered is always shown. Otherwise a baseline comes from a DefaultValue attribute on
        /// the member or, failing that, from the member on a new instance of the declaring type.
        /// Value types and strings are compared with that baseline under their flags. Any other
        /// non-null reference value keeps the initial true and is omitted.
        /// </summary>
        private static bool IsDefaultValue(object obj, MemberInfo memberInfo, OutputVerbosity verbosity)
        {
            bool defaultValue = true;

            if (_propertyOutputOverrides.ContainsKey(memberInfo.Name))
            {
                defaultValue = !_propertyOutputOverrides[memberInfo.Name];
            }
            else
            {
                if (obj == null)
                {
                    defaultValue = ((verbosity & OutputVerbosity.OmitNullValues) != 0);
                }
                else
                {
                    Type type = obj.GetType();

                    if (_additionalParseTypes.ContainsKey(type))
                    {
                        defaultValue = false;
                    }
                    else
                    {
                        object defaultValueBuiltInCS = null;
                        object defaultValueFromXmlMemberAttribute = null;

                        // Matched by simple attribute name, so any attribute class named
                        // DefaultValueAttribute counts; its first constructor argument becomes the
                        // baseline.
                        CustomAttributeData defaultValueCSAttribute = memberInfo?.CustomAttributes?.FirstOrDefault(attr => attr.AttributeType.Name.Equals("DefaultValueAttribute"));
                        if (defaultValueCSAttribute != null && defaultValueCSAttribute.ConstructorArguments.Count > 0)
                        {
                            defaultValueBuiltInCS = defaultValueCSAttribute.ConstructorArguments[0].Value;
                        }

                        // Looked up on the value's runtime type rather than on the member; its
                        // first constructor argument becomes an extra ignore value.
                        CustomAttributeData defaultValueXmlAttribute = type?.CustomAttributes?.FirstOrDefault(attr => attr.AttributeType.Name.Equals("SiCIgnoreValueAttribute"));
                        if (defaultValueXmlAttribute != null && defaultValueXmlAttribute.ConstructorArguments.Count > 0)
                        {
                            defaultValueFromXmlMemberAttribute = defaultValueXmlAttribute.ConstructorArguments[0].Value;
                        }

                        // Without a DefaultValue attribute, the baseline is the member's value on
                        // a newly constructed instance, so the declaring type's parameterless
                        // constructor runs on each such check. With no such constructor the
                        // baseline stays null, which a non-null value does not equal under the
                        // usual Equals contract.
                        if (defaultValueBuiltInCS == null && memberInfo != null)
                        {
                            object objTemp = null;
                            if (memberInfo.DeclaringType.GetConstructor(Type.EmptyTypes) != null)
                            {
                                objTemp = Activator.CreateInstance(memberInfo.DeclaringType);
                            }

                            if (objTemp != null)
                            {

                                if (MemberTypes.Field.Equals(memberInfo.MemberType))
                                {
                                    defaultValueBuiltInCS = (memberInfo as FieldInfo)?.GetValue(objTemp);
                                }
                                else if (MemberTypes.Property.Equals(memberInfo.MemberType))
                                {
                                    defaultValueBuiltInCS = (memberInfo as PropertyInfo)?.GetValue(objTemp);
                                }
                            }
                        }

                        // An ignore value is one whose text contains ignore in any letter case,
                        // equals the configured ignore string, or equals the type attribute's
                        // value; each case requires OmitIgnoreValues.
                        var isIgnoreValue = (verbosity & OutputVerbosity.OmitIgnoreValues) != 0
                            && (obj.ToString().ToLower().Contains("ignore") || _ignoreString.Equals(obj.ToString()) || (obj.Equals(defaultValueFromXmlMemberAttribute)));

                        // OmitDefaultValues alone is enough to omit any value equal to the
                        // baseline, whatever its type.
                        bool isDefaultValueVSC = (verbosity & OutputVerbosity.OmitDefaultValues) != 0 && obj.Equals(defaultValueBuiltInCS);

                        // Example under OmitAllDefaults: an int field that is 0 on a new instance
                        // and is still 0 passes the numeric test and is omitted, while 7 is kept
                        // unless it is an ignore value.
                        if ((type?.IsValueType == true))
                        {
                            bool isBoolFalse = (verbosity & OutputVerbosity.OmitBooleanDefault) != 0 && obj is bool && obj.Equals(defaultValueBuiltInCS);
                            bool isEnumDefault = (verbosity & OutputVerbosity.OmitEnumDefault) != 0 && type.IsEnum && obj.Equals(defaultValueBuiltInCS);
                            defaultValue = ((verbosity & OutputVerbosity.OmitNumericDefault) != 0 && IsNumeric(type) && obj.Equals(defaultValueBuiltInCS))
                                || isIgnoreValue
                                || isBoolFalse
                                || isEnumDefault
                                || isDefaultValueVSC;
                        }
                        else if (obj is string)
                        {
                            // Example: an empty string is omitted under OmitEmptyStrings even when
                            // the baseline differs, and a string still equal to its initial value
                            // is omitted under OmitDefaultValues.
                            defaultValue = ((verbosity & OutputVerbosity.OmitEmptyStrings) != 0 && obj is string && obj as string == string.Empty)
                                || isDefaultValueVSC
                                || isIgnoreValue;
                        }
                    }
                }
            }

            return defaultValue;
        }
        /// <summary>
        /// Nullable types are unwrapped first and enums are excluded, because an enum reports the
        /// type code of its underlying integer type; bool and char do not count as numeric here.
        /// </summary>
        private static bool IsNumeric(Type type)
        {
            type = GetNonNullableType(type);

            if (type.IsEnum) return false;

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Returns T for Nullable&lt;T&gt; and any other type unchanged.
        /// </summary>
        private static Type GetNonNullableType(Type type)
        {
            if (IsNullableType(type))
            {
                return type.GetGenericArguments()[0];
            }

            return type;
        }

        private static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        #endregion
    }
}
