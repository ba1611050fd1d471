/*
 * Mace sigil activated by a click. It deals the mace's current attack to the opposing card, or
 * through LifeManager's damage sequence when that slot is empty, then adds one HighJump stack to
 * the shared SigilState counter.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace InscryptionMinecraftMod.Sigils
{
    // 重击：点击触发 —— 先按当前攻击力打对位，再叠 1 层高跳。
    public class HeavyHitBehaviour : MCSigilBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;

        public override bool RespondsToActivatedAbility(Ability ability) => ability == Ability;

        public override IEnumerator OnActivatedAbility()
        {
            // 结算用的是"本次跳劈之前"的攻击力
            int damage = GetCurrentMaceAttack();
            LogHelper.Log($"HeavyHit! dmg={damage} stacks={SigilState.MaceHighJumpStacks}");

            var opposing = Card.Slot.opposingSlot;
            if (opposing.Card != null)
                ReflectionHelper.TakeDamage(opposing.Card, damage, Card);
            else
                yield return Singleton<LifeManager>.Instance.ShowDamageSequence(damage, 1, false, 0f);

            // The increment comes after the hit, so with 2 stacks this hit deals 7 + 3 × 2 = 13
            // and the next one deals 16.
            SigilState.MaceHighJumpStacks++;
            LogHelper.Log($"  HighJump → {SigilState.MaceHighJumpStacks}");
        }

        /// <summary>重锤当前攻击力 = 7 + 每层 3。</summary>
        public static int GetCurrentMaceAttack()
        {
            return 7 + 3 * SigilState.MaceHighJumpStacks;
        }
    }
}
