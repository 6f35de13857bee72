/*
 * Turns two vessel resources into a third on each physics tick, but only while the part's engine
 * is ignited. OnStart caches the engine module. FixedUpdate scales three base rates by throttle
 * and tick length, then checks vessel-wide totals from GetVesselResourceTotals. It skips the tick
 * if either input is short or output storage is full. Otherwise it draws the inputs through the
 * part and adds output capped to the free space.
 */
using System;
using UnityEngine;

namespace WeldeRa
{
public class NOVA_PlasmaGenerator : PartModule
{
    [KSPField(isPersistant = false)]
    public string inputResource1 = "H2UO4";

    [KSPField(isPersistant = false)]
    public string inputResource2 = "LiquidNitrogen";

    [KSPField(isPersistant = false)]
    public string outputResource = "Plasma";

    [KSPField(isPersistant = false)]
    public float baseInput1Rate = 0.5f;

    [KSPField(isPersistant = false)]
    public float baseInput2Rate = 0.5f;

    [KSPField(isPersistant = false)]
    public float baseOutputRate = 1.0f;

    [KSPField(isPersistant = false)]
    public float idleRateMultiplier = 0.15f;

    /// <summary>
    /// Stays null when the part has no ModuleEnginesFX, and FixedUpdate then does nothing.
    /// </summary>
    private ModuleEnginesFX engineModule;

    public override void OnStart(StartState state)
    {
        base.OnStart(state);
        engineModule = part.FindModuleImplementing<ModuleEnginesFX>();
    }

    public void FixedUpdate()
    {
        if (!HighLogic.LoadedSceneIsFlight || engineModule == null)
        {
            return;
        }

        if (!engineModule.EngineIgnited)
        {
            return;
        }

        float deltaTime = TimeWarp.fixedDeltaTime;

        // At zero throttle the idle multiplier applies. For example, 0.15 with a 0.02 s tick asks
        // 0.5 × 0.15 × 0.02 = 0.0015 of each input.
        float throttleMultiplier = engineModule.currentThrottle <= 0f
            ? idleRateMultiplier
            : engineModule.currentThrottle;

        double input1Desired = baseInput1Rate * throttleMultiplier * deltaTime;
        double input2Desired = baseInput2Rate * throttleMultiplier * deltaTime;
        double outputDesiredAmount = baseOutputRate * throttleMultiplier * deltaTime;

        double input1Available;
        double input1Max;
        double input2Available;
        double input2Max;
        double outputAmount;
        double outputMaxAmount;

        GetVesselResourceTotals(inputResource1, out input1Available, out input1Max);
        GetVesselResourceTotals(inputResource2, out input2Available, out input2Max);
        GetVesselResourceTotals(outputResource, out outputAmount, out outputMaxAmount);

        double outputStorageSpace = outputMaxAmount - outputAmount;

        // A tick with either input below its full desired amount produces nothing at all, even
        // when storage space would have shrunk the request.
        if (input1Available < input1Desired || input2Available < input2Desired)
        {
            return;
        }

        if (outputStorageSpace <= 0.0001)
        {
            return;
        }

        // Inputs shrink by the same ratio as the output, so proportions hold. For example, desired
        // output 0.02 with 0.005 free space gives scale 0.25, and each input drops to a quarter.
        double scaledOutput = Math.Min(outputDesiredAmount, outputStorageSpace);
        double scale = scaledOutput / outputDesiredAmount;

        double scaledInput1 = input1Desired * scale;
        double scaledInput2 = input2Desired * scale;

        double input1Received = part.RequestResource(inputResource1, scaledInput1);
        double input2Received = part.RequestResource(inputResource2, scaledInput2);
        // A negative request adds the produced amount to the part's storage. Flow rules can deliver
        // less than the vessel-wide totals show, so the output shrinks to the smaller share received.
        part.RequestResource(outputResource, -scaledOutput * Math.Min(input1Received / scaledInput1, input2Received / scaledInput2));
    }

    /// <summary>
    /// Sums amount and capacity of every resource whose name matches exactly, over all parts,
    /// regardless of flow rules. Both totals stay zero when there is no vessel.
    /// </summary>
    private void GetVesselResourceTotals(string resourceName, out double totalAmount, out double totalMaxAmount)
    {
        totalAmount = 0.0;
        totalMaxAmount = 0.0;

        if (vessel == null || vessel.parts == null)
        {
            return;
        }

        for (int i = 0; i < vessel.parts.Count; i++)
        {
            Part currentPart = vessel.parts[i];

            if (currentPart == null)
            {
                continue;
            }

            if (currentPart.Resources == null)
            {
                continue;
            }

            for (int j = 0; j < currentPart.Resources.Count; j++)
            {
                PartResource resource = currentPart.Resources[j];

                if (resource == null)
                {
                    continue;
                }

                if (resource.resourceName == resourceName)
                {
                    totalAmount += resource.amount;
                    totalMaxAmount += resource.maxAmount;
                }
            }
        }
    }
}
}
