// Stand-in of the host game's plug-in API: only the members the module and its host use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
/// <summary>
/// Empty here, unlike Unity's MonoBehaviour, so no engine loop calls FixedUpdate and Host.Run calls
/// it by hand.
/// </summary>
public class MonoBehaviour { }
}

public class KSPField : Attribute
{
    public bool isPersistant;
}

public class PartModule : UnityEngine.MonoBehaviour
{
    public enum StartState { Flight }

    public Part part;

    public Vessel vessel { get { return part.vessel; } }

    public virtual void OnStart(StartState state) { }
}

public class ModuleEnginesFX : PartModule
{
    public bool EngineIgnited;
    public float currentThrottle;
}

public class Part
{
    public Vessel vessel;
    public List<PartModule> Modules = new List<PartModule>();
    public List<PartResource> Resources = new List<PartResource>();

    public T FindModuleImplementing<T>() where T : class
    {
        return Modules.OfType<T>().FirstOrDefault();
    }

    public double RequestResource(string resourceName, double demand)
    {
        double moved = 0.0;
        foreach (Part currentPart in vessel.parts)
        {
            foreach (PartResource resource in currentPart.Resources)
            {
                if (resource.resourceName != resourceName)
                {
                    continue;
                }
                double step = demand > 0
                    ? Math.Min(demand - moved, resource.amount)
                    : Math.Max(demand - moved, resource.amount - resource.maxAmount);
                resource.amount -= step;
                moved += step;
            }
        }
        return moved;
    }
}

public class Vessel
{
    public List<Part> parts = new List<Part>();
}

public class PartResource
{
    public string resourceName;
    public double amount;
    public double maxAmount;
}

public static class HighLogic
{
    public static bool LoadedSceneIsFlight;
}

public static class TimeWarp
{
    /// <summary>
    /// A fixed 0.02-second step, where the game's value changes with physics time warp.
    /// </summary>
    public static float fixedDeltaTime = 0.02f;
}
