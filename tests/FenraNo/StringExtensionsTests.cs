/*
 * A {0} format item counts as a placeholder, doubled braces are escaped text, and plain text has
 * none.
 */
using FenraNo;
using Xunit;

namespace Tests.FenraNo
{
    public class StringExtensionsTests
    {
        [Theory]
        [InlineData("IDI_Item_{0}", true)]
        [InlineData("IDS_{{0}}", false)]
        [InlineData("IDS_Item", false)]
        public void FormatItemsAreFoundButEscapedBracesAreNot(string text, bool expected)
        {
            Assert.Equal(expected, text.ContainsPlaceholders());
        }
    }
}
