/*
 * Stops equipment cards, meaning those with the MC_EQUIPMENT trait, from attacking by adding
 * prefixes to two PlayableCard methods. For such a card, AttackIsBlocked always reports true and
 * CanAttackDirectly always reports false. Both prefixes then return false, so the original methods
 * never run. For any other card, or when the card or its Info is null, the originals run
 * untouched.
 */
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionMinecraftMod.Sigils;

namespace InscryptionMinecraftMod.Patches
{
    /// <summary>装备卡不参与攻击：拦截 AttackIsBlocked / CanAttackDirectly。</summary>
    public static class EquipmentPatch
    {
        public static void Apply(Harmony harmony)
        {
            var attackBlocked = typeof(PlayableCard).GetMethod("AttackIsBlocked", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(CardSlot) }, null);
            if (attackBlocked != null)
            {
                harmony.Patch(attackBlocked, new HarmonyMethod(typeof(EquipmentPatch), nameof(AttackIsBlocked_Prefix)));
                LogHelper.Log("Patched AttackIsBlocked");
            }
            else
            {
                LogHelper.LogWarning("AttackIsBlocked not found");
            }

            // Both lookups ask for a public or non-public instance method that takes exactly one
            // CardSlot; no other overload is matched.
            var canAttackDirectly = typeof(PlayableCard).GetMethod("CanAttackDirectly", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(CardSlot) }, null);
            if (canAttackDirectly != null)
            {
                harmony.Patch(canAttackDirectly, new HarmonyMethod(typeof(EquipmentPatch), nameof(CanAttackDirectly_Prefix)));
                LogHelper.Log("Patched CanAttackDirectly");
            }

            LogHelper.Log("EquipmentPatch applied");
        }

        private static bool IsEquipment(PlayableCard card)
        {
            // The null checks run before HasTrait, so a card without Info counts as not equipment.
            return card != null && card.Info != null && SigilHelpers.HasTrait(card.Info, "MC_EQUIPMENT");
        }

        private static bool AttackIsBlocked_Prefix(PlayableCard __instance, ref bool __result)
        {
            if (IsEquipment(__instance))
            {
                __result = true;
                return false;
            }
            return true;
        }

        private static bool CanAttackDirectly_Prefix(PlayableCard __instance, ref bool __result)
        {
            if (IsEquipment(__instance))
            {
                __result = false;
                return false;
            }
            return true;
        }
    }
}
