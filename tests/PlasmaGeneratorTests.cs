/*
 * Runs the generator through Host.Run with LiquidNitrogen fixed at 10 and plasma capacity 5, then
 * compares the tank amounts, rounded to six places, by position in the order H2UO4,
 * LiquidNitrogen, Plasma.
 */
using System;
using System.Linq;
using Xunit;

public class PlasmaGeneratorTests
{
    static double[] Run(float throttle, double h2uo4, double plasma, bool ignited = true, int steps = 1)
    {
        return Host.Run(throttle, ignited, h2uo4, 10, plasma, 5, steps).Select(resource => Math.Round(resource.amount, 6)).ToArray();
    }

    [Fact]
    public void ConvertsInputsIntoPlasmaAtThrottle()
    {
        Assert.Equal(new[] { 9.75, 9.75, 0.5 }, Run(0.5f, 10, 0, steps: 50));
    }

    [Fact]
    public void RunsAtIdleRateAtZeroThrottle()
    {
        Assert.Equal(new[] { 9.9985, 9.9985, 0.003 }, Run(0f, 10, 0));
    }

    [Fact]
    public void CapsOutputAtFreeRoomAndScalesInputs()
    {
        // Only 0.004 of room is left, so plasma stops at 5 and each input drops by 0.002, half the
        // plasma gained, as in the other cases.
        Assert.Equal(new[] { 9.998, 9.998, 5 }, Run(0.5f, 10, 4.996));
    }

    [Theory]
    [InlineData(0.005, 0, true)]
    [InlineData(10, 4.99995, true)]
    [InlineData(10, 0, false)]
    public void MovesNothingWhenInputShortOutputFullOrEngineOff(double h2uo4, double plasma, bool ignited)
    {
        Assert.Equal(new[] { h2uo4, 10, plasma }, Run(1f, h2uo4, plasma, ignited));
    }
}
