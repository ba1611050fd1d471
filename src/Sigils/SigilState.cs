/*
 * Keeps cross-card sigil state in static properties, where it lasts until reset. ResetBattleState
 * clears only the mace stacks, while ResetAll also clears the totem flag and the home-map flag.
 * EquippedSignals is a separate static set of string ids.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionMinecraftMod.Sigils
{
    /// <summary>运行期可清零的印记跨卡状态。</summary>
    public static class SigilState
    {
        /// <summary>重锤叠层（高跳）。</summary>
        public static int MaceHighJumpStacks { get; set; }

        /// <summary>图腾抵命本局一次。</summary>
        public static bool TotemConsumedThisRun { get; set; }

        /// <summary>是否在主地图。</summary>
        public static bool IsInHomeMap { get; set; }

        public static void ResetBattleState()
        {
            MaceHighJumpStacks = 0;
        }

        public static void ResetAll()
        {
            ResetBattleState();
            TotemConsumedThisRun = false;
            IsInHomeMap = false;
        }
    }
    
    /// <summary>
    /// 装备信号集合。
    /// </summary>
    public static class EquippedSignals
    {
        /// <summary>
        /// Adding an id twice keeps one copy, and removing an absent id does nothing.
        /// </summary>
        private static readonly HashSet<string> _signals = new HashSet<string>();

        public static void Add(string id) { _signals.Add(id); }

        public static void Remove(string id) { _signals.Remove(id); }

        public static bool Has(string id) { return _signals.Contains(id); }

        public static void Clear() { _signals.Clear(); }
    }
}
