/*
 * Checks a card for a sigil by id, or for a trait, using the id-to-Ability map that SigilManager
 * fills during registration.
 */
using DiskCardGame;

namespace InscryptionMinecraftMod.Sigils
{
    /// <summary>
    /// 印记判定。判卡恒用显式映射表 + 官方 Abilities 列表，不打牌名子串。
    /// </summary>
    public static class SigilHelpers
    {
        public static bool HasAbility(CardInfo card, string abilityId)
        {
            // An id missing from the map, for example one whose registration failed, yields false
            // without touching card; card itself must not be null.
            return SigilAbilityMap.Map.TryGetValue(abilityId, out Ability ability)
            && card.Abilities.Contains(ability);
        }

        public static bool HasTrait(CardInfo card, string traitId)
        {
            return ReflectionHelper.HasTrait(card, traitId);
        }
    }

    /// <summary>显式映射表：印记 ID → 官方 Ability 枚举值。</summary>
    public static class SigilAbilityMap
    {
        public static readonly System.Collections.Generic.Dictionary<string, Ability> Map
        = new System.Collections.Generic.Dictionary<string, Ability>();
    }
}
