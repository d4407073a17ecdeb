/*
 * Exercises the integer, string and char extension methods with xUnit facts: parity, numeric and
 * date parsing, case-aware replacement with null and empty input, and which letters count as
 * vowels.
 */
using System;
using Xunit;

namespace BririMex.Tests
{
    public class TypeExtensionsTests
    {
        [Fact]
        public void OddEvenNumericAndDateTests()
        {
            Assert.True(3.IsOdd());
            Assert.True((-4).IsEven());
            Assert.True("12.5".IsNumeric());
            Assert.False("12a".IsNumeric());
            Assert.True("2026-12-14".IsDate());
            Assert.False("not a date".IsDate());
        }

        [Fact]
        public void ReplaceStringHonoursComparisonAndNulls()
        {
            // With ignore-case matching both "x" and the existing "X" are replaced, so the result
            // shows two uppercase X.
            Assert.Equal("a-X-b-X", "a-x-b-X".ReplaceString("x", "X", StringComparison.OrdinalIgnoreCase));
            // A null source gives an empty string instead of throwing.
            Assert.Equal("", ((string)null).ReplaceString("a", "b", StringComparison.Ordinal));
            // An empty search string leaves the input unchanged.
            Assert.Equal("abc", "abc".ReplaceString("", "z", StringComparison.Ordinal));
        }

        [Fact]
        public void VowelsExcludeY()
        {
            Assert.True('e'.IsVowel());
            Assert.False('y'.IsVowel());
            Assert.True('E'.IsVowel());
        }
    }
}
