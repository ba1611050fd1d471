// Stand-in for HarmonyX's UnpatchSelf: BepInEx ships HarmonyX, whose Harmony has it, while the real
// Lib.Harmony used here does not. It hands on to Lib.Harmony's UnpatchAll.
using HarmonyLib;

/// <summary>HarmonyX's extra member on Harmony, as src/ calls it.</summary>
public static class HarmonyXExtensions
{
    /// <summary>Removes every patch made under this instance's id, and no other.</summary>
    public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
}
