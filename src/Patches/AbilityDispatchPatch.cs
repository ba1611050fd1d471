/*
 * Hooks two game lookups with Harmony so that custom sigils resolve the same way built-in ones do.
 * Apply finds each target by reflection, patches it only when it is found, and logs a warning
 * otherwise. The GetType prefix asks CustomAbilityRegistry first and replaces the game's answer
 * whenever the registry returns a type. The GetInfo postfix lets the game answer first and
 * consults the registry only when that answer is null.
 */
using System;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace InscryptionMinecraftMod.Patches
{
    /// <summary>
    /// 把自定义 Ability 行为接进游戏：
    ///   CardTriggerHandler.GetType(string)  → 触发管线能按行为类型名解析出本 mod 的类
    ///   AbilitiesUtil.GetInfo(Ability)       → 官方查不到时补上自定义的 AbilityInfo
    /// </summary>
    public static class AbilityDispatchPatch
    {
        public static void Apply(Harmony harmony)
        {
            var typeGetter = typeof(CardTriggerHandler).GetMethod(
                "GetType",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new[] { typeof(string) },
                null);
            if (typeGetter != null)
            {
                harmony.Patch(typeGetter, new HarmonyMethod(typeof(AbilityDispatchPatch), nameof(GetType_Prefix)));
                LogHelper.Log("Patched CardTriggerHandler.GetType");
            }
            else
            {
                LogHelper.LogWarning("CardTriggerHandler.GetType(string) not found");
            }

            var getInfo = typeof(AbilitiesUtil).GetMethod(
                "GetInfo",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new[] { typeof(Ability) },
                null);
            if (getInfo != null)
            {
                harmony.Patch(getInfo, postfix: new HarmonyMethod(typeof(AbilityDispatchPatch), nameof(GetInfo_Postfix)));
                LogHelper.Log("Patched AbilitiesUtil.GetInfo");
            }
            else
            {
                LogHelper.LogWarning("AbilitiesUtil.GetInfo(Ability) not found");
            }
        }

        /// <summary>
        /// __0 is the string argument, taken by position. Returning false skips the original
        /// GetType and hands back __result; returning true lets the game resolve the name as usual.
        /// </summary>
        private static bool GetType_Prefix(string __0, ref Type __result)
        {
            Type custom = CustomAbilityRegistry.ResolveType(__0);
            if (custom == null)
            {
                return true;
            }

            __result = custom;
            return false;
        }

        private static void GetInfo_Postfix(Ability __0, ref AbilityInfo __result)
        {
            // Built-in abilities keep the game's AbilityInfo untouched, because the registry is
            // only asked after a null result.
            if (__result == null)
            {
                __result = CustomAbilityRegistry.GetInfo(__0);
            }
        }
    }
}
