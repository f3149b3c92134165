/*
 * Checks that 3725.5 seconds (1 h 2 min 5.5 s) drops its hours in the watch and default formats.
 */
using Xunit;

public class ClockFormatTests
{
	[Fact]
	public void RaceClockFormatsDropLargerUnits()
	{
		Assert.Equal("2:05.50", BellariaUtils.GetClockFormat(3725.5f, Enums.ClockFormat.WatchClock));
		Assert.Equal("2:05", BellariaUtils.GetClockFormat(3725.5f));
		Assert.Equal("1:02:05", BellariaUtils.GetClockFormat(3725.5f, Enums.ClockFormat.Casual));
	}
}
