using System;
using RecorderUI.Behaviors;
using Xunit;

namespace RecorderUI.Tests
{
    public class EvenNumberTextTests
    {
        [Theory]
        [InlineData("3", "4")]
        [InlineData("4", null)]
        [InlineData("5.7", "6")]
        [InlineData("-3", "-4")]
        public void OddNumbersBecomeEven(string text, string expected)
        {
            Assert.Equal(expected, EvenNumberText.MakeEven(text));
        }

        [Fact]
        public void TextThatIsNoNumberIsRefused()
        {
            Assert.Throws<FormatException>(() => EvenNumberText.MakeEven("abc"));
        }
    }
}
