/*
 * Pins the helper classes: boolean parsing of text and objects with and without a fallback, array
 * membership, blank-text checks and culture-dependent float parsing.
 */
using System.Globalization;
using cyleLia.Utility;
using Xunit;

namespace cyleLia.Utility.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void CxBoolParsesStringsInAnyCase()
        {
            Assert.True(CxBool.Parse("yEs"));
            Assert.True(CxBool.Parse("t"));
            // With a second argument, "False" and "0" still parse as false, and only the
            // unrecognised "maybe" yields that argument.
            Assert.False(CxBool.Parse("False", true));
            Assert.False(CxBool.Parse("0", true));
            Assert.True(CxBool.Parse("maybe", true));
            // A null fallback makes unrecognised text throw, quoting the input in the message.
            ExBooleanConvertException ex = Assert.Throws<ExBooleanConvertException>(() => CxBool.Parse("maybe", (bool?)null));
            Assert.Equal("Could not convert 'maybe' to Boolean.", ex.Message);
        }

        [Fact]
        public void CxBoolParsesObjects()
        {
            Assert.True(CxBool.Parse((object)true));
            Assert.True(CxBool.Parse((object)7));
            Assert.False(CxBool.Parse((object)0, true));
            Assert.False(CxBool.Parse((object)"N", true));
            Assert.True(CxBool.Parse((object)2.5, true));
            ExBooleanConvertException ex = Assert.Throws<ExBooleanConvertException>(() => CxBool.Parse((object)null, (bool?)null));
            Assert.Equal("Could not convert 'null' to Boolean.", ex.Message);
        }

        [Fact]
        public void CxArrayContainsComparesByEquals()
        {
            // new string('b', 1) is a separate instance from the literal "b", so the match shows
            // Equals is used rather than reference identity.
            Assert.True(CxArray.Contains(new string[] { "a", new string('b', 1) }, "b"));
            Assert.False(CxArray.Contains(new[] { 1, 2 }, 3));
            // A null element matches a null search value, while null matches no non-null element.
            Assert.True(CxArray.Contains(new string[] { "a", null }, null));
            Assert.False(CxArray.Contains(new string[] { "a" }, null));
        }

        [Fact]
        public void CxUtilsIsEmptyTakesNullAndBlankText()
        {
            Assert.True(CxUtils.IsEmpty(null));
            Assert.True(CxUtils.IsEmpty(string.Empty));
            Assert.True(CxUtils.IsEmpty("  "));
            Assert.True(CxUtils.NotEmpty(" a "));
        }

        [Fact]
        public void CxFloatParsesWhatIsFloatAccepts()
        {
            // ParseFloat reads the current culture, so fixing it makes the comma a group separator
            // and the dot a decimal point.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(60000f, CxFloat.ParseFloat(" 60,000 ", 0));
            Assert.Equal(12.5f, CxFloat.ParseFloat("12.5", 0));
            // One stray letter rejects the whole text, giving the default.
            Assert.Equal(-1f, CxFloat.ParseFloat("12a", -1));
            Assert.Equal(-1f, CxFloat.ParseFloat(null, -1));
        }
    }
}
