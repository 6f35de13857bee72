// Usage: dotnet run --project example -- THROTTLE H2UO4 LIQUIDNITROGEN PLASMA_CAPACITY STEPS
using System;
using System.Collections.Generic;
using System.Globalization;
using WeldeRa;

// Parsing uses the invariant culture, so an argument such as 0.5 takes a dot as its decimal mark
// whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
double[] values = Array.ConvertAll(args, double.Parse);
// Arguments map in order to throttle (cast to float), H2UO4, LiquidNitrogen, plasma capacity and
// step count (truncated to int); ignition is always on and plasma starts empty, and fewer than
// five arguments throw.
foreach (PartResource resource in Host.Run((float)values[0], true, values[1], values[2], 0, values[3], (int)values[4]))
{
    Console.WriteLine($"{resource.resourceName} {Math.Round(resource.amount, 4)}/{resource.maxAmount}");
}

public static class Host
{
    public static List<PartResource> Run(float throttle, bool ignited, double h2uo4, double liquidNitrogen, double plasma, double plasmaCapacity, int steps)
    {
        var vessel = new Vessel();
        var engine = new Part { vessel = vessel };
        var tank = new Part { vessel = vessel };
        vessel.parts.Add(engine);
        vessel.parts.Add(tank);
        var generator = new NOVA_PlasmaGenerator { part = engine };
        engine.Modules.Add(new ModuleEnginesFX { part = engine, EngineIgnited = ignited, currentThrottle = throttle });
        engine.Modules.Add(generator);
        // Each input tank starts full because its maxAmount equals its starting amount.
        tank.Resources.Add(new PartResource { resourceName = "H2UO4", amount = h2uo4, maxAmount = h2uo4 });
        tank.Resources.Add(new PartResource { resourceName = "LiquidNitrogen", amount = liquidNitrogen, maxAmount = liquidNitrogen });
        tank.Resources.Add(new PartResource { resourceName = "Plasma", amount = plasma, maxAmount = plasmaCapacity });
        HighLogic.LoadedSceneIsFlight = true;
        generator.OnStart(PartModule.StartState.Flight);
        for (int step = 0; step < steps; step++)
        {
            generator.FixedUpdate();
        }
        // The list keeps insertion order H2UO4, LiquidNitrogen, Plasma, which the tests rely on.
        return tank.Resources;
    }
}
