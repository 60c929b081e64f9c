/*
 * Checks SiCTargetTypeConverter.Convert on four inputs: a value already of the target type comes
 * back as the same instance, null stays null, a numeric string is parsed, and the double 2.0
 * becomes the int 2.
 */
using FenraNo.Markup;
using Xunit;

namespace Tests.FenraNo
{
    public class MarkupTests
    {
        [Fact]
        public void TargetTypeConverterKeepsConvertsOrChangesTheValue()
        {
            object same = "text";

            Assert.Same(same, SiCTargetTypeConverter.Convert(same, typeof(string), null));
            Assert.Null(SiCTargetTypeConverter.Convert(null, typeof(int), null));
            Assert.Equal(12, SiCTargetTypeConverter.Convert("12", typeof(int), null));
            Assert.Equal(2, SiCTargetTypeConverter.Convert(2.0, typeof(int), null));
        }
    }
}
