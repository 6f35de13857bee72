using System;
using System.Linq;
using WeldeRa;
using Xunit;

public class PlasmaGeneratorTests
{
    static double[] Run(float throttle, double h2uo4, double plasma, bool ignited = true, int steps = 1)
    {
        var vessel = new Vessel();
        var engine = new Part { vessel = vessel };
        var tank = new Part { vessel = vessel };
        vessel.parts.Add(engine);
        vessel.parts.Add(tank);
        var generator = new NOVA_PlasmaGenerator { part = engine };
        engine.Modules.Add(new ModuleEnginesFX { part = engine, EngineIgnited = ignited, currentThrottle = throttle });
        engine.Modules.Add(generator);
        tank.Resources.Add(new PartResource { resourceName = "H2UO4", amount = h2uo4, maxAmount = 10 });
        tank.Resources.Add(new PartResource { resourceName = "LiquidNitrogen", amount = 10, maxAmount = 10 });
        tank.Resources.Add(new PartResource { resourceName = "Plasma", amount = plasma, maxAmount = 5 });
        HighLogic.LoadedSceneIsFlight = true;
        generator.OnStart(PartModule.StartState.Flight);
        for (int step = 0; step < steps; step++)
        {
            generator.FixedUpdate();
        }
        return tank.Resources.Select(resource => Math.Round(resource.amount, 6)).ToArray();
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
