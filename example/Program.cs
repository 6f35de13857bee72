// Usage: dotnet run --project example -- THROTTLE H2UO4 LIQUIDNITROGEN PLASMA_CAPACITY STEPS
using System;
using System.Globalization;
using WeldeRa;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
double[] values = Array.ConvertAll(args, double.Parse);
var vessel = new Vessel();
var engine = new Part { vessel = vessel };
var tank = new Part { vessel = vessel };
vessel.parts.Add(engine);
vessel.parts.Add(tank);
var generator = new NOVA_PlasmaGenerator { part = engine };
engine.Modules.Add(new ModuleEnginesFX { part = engine, EngineIgnited = true, currentThrottle = (float)values[0] });
engine.Modules.Add(generator);
tank.Resources.Add(new PartResource { resourceName = "H2UO4", amount = values[1], maxAmount = values[1] });
tank.Resources.Add(new PartResource { resourceName = "LiquidNitrogen", amount = values[2], maxAmount = values[2] });
tank.Resources.Add(new PartResource { resourceName = "Plasma", maxAmount = values[3] });
HighLogic.LoadedSceneIsFlight = true;
generator.OnStart(PartModule.StartState.Flight);
for (int step = 0; step < values[4]; step++)
{
    generator.FixedUpdate();
}
foreach (PartResource resource in tank.Resources)
{
    Console.WriteLine($"{resource.resourceName} {Math.Round(resource.amount, 4)}/{resource.maxAmount}");
}
