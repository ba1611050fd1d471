/*
 * Trident sigil activated by a click. It deals the card's base attack to the opposing card, or
 * through LifeManager's damage sequence when the slot is empty. It then takes the card off the
 * board through ReflectionHelper.ExitBoard.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace InscryptionMinecraftMod.Sigils
{
    // 投掷：直击对位；投出后三叉戟回手。
    public class ThrowBehaviour : MCSigilBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;

        public override bool RespondsToActivatedAbility(Ability ability) => ability == Ability;

        public override IEnumerator OnActivatedAbility()
        {
            // Damage comes from the base attack read through CardInfo, not from the card as it
            // currently stands on the board.
            int damage = ReflectionHelper.GetBaseAttack(CardInfo);
            LogHelper.Log($"Throw! dmg={damage}");

            var opposing = Card.Slot.opposingSlot;
            if (opposing.Card != null)
                ReflectionHelper.TakeDamage(opposing.Card, damage, Card);
            else
                yield return Singleton<LifeManager>.Instance.ShowDamageSequence(damage, 1, false, 0f);

            // 投掷后离场回手
            yield return ReflectionHelper.ExitBoard(Card, 0f, Vector3.zero);
            LogHelper.Log("Trident returned to hand");
        }
    }
}
