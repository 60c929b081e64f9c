/*
 * Checks SiCDynamicObject as a name-keyed value store. Initialize declares entries from a type's
 * fields, Update copies an instance's field values into them and returns the names that changed,
 * and EnumToFlags turns one enum value into boolean entries.
 */
using System;
using FenraNo.Base;
using Xunit;

namespace Tests.FenraNo
{
    public class DynamicObjectTests
    {
        private class Info
        {
            public int m_iCount;
            public string m_sGUID;
            public bool? isSelected;
        }

        [Fact]
        public void UpdateTakesFieldsOverByPropertyNameAndReportsOnlyChanges()
        {
            var data = new SiCDynamicObject();
            data.Initialize(typeof(Info));
            Assert.Equal(0, data.Get<int>("Count"));

            // Field prefixes are dropped from the entry names: m_iCount becomes Count, m_sGUID
            // becomes GUID and isSelected becomes IsSelected. The unset nullable stays null and is
            // not reported as changed.
            var changed = data.Update(new Info { m_iCount = 3, m_sGUID = "a" });

            Assert.Equal(new[] { "Count", "GUID" }, changed);
            Assert.Equal(3, data.Get<int>("Count"));
            Assert.Equal("a", ((dynamic)data.Values).GUID); // what a binding path such as Data.GUID reads
            Assert.Null(data["IsSelected"]);
            Assert.Empty(data.Update(new Info { m_iCount = 3, m_sGUID = "a" }));
        }

        [Fact]
        public void EnumToFlagsSetsOnlyTheFlagOfTheValue()
        {
            var data = new SiCDynamicObject();
            data.EnumToFlags(DayOfWeek.Monday, name => "Is" + name, name => name != "Sunday");

            Assert.True(data.Get<bool>("IsMonday"));
            Assert.False(data.Get<bool>("IsTuesday"));
            Assert.Null(data["IsSunday"]);
        }
    }
}
