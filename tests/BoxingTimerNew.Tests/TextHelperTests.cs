/*
 * Checks the two TextHelper helpers for mm:ss text: TimeGetInt returns the field at the given
 * index, 0 for minutes and 1 for seconds, and TimeAddZero pads a number to two digits.
 */
using BoxingTimerNew;
using Xunit;

namespace BoxingTimerNew.Tests
{
    public class TextHelperTests
    {
        [Fact]
        public void TimeGetIntAndTimeAddZeroKeepTheMmSsForm()
        {
            Assert.Equal(0, TextHelper.TimeGetInt("00:05", 0));
            Assert.Equal(5, TextHelper.TimeGetInt("00:05", 1));
            Assert.Equal(30, TextHelper.TimeGetInt("30:00", 0));
            Assert.Equal("05", TextHelper.TimeAddZero(5));
            Assert.Equal("12", TextHelper.TimeAddZero(12));
        }
    }
}
