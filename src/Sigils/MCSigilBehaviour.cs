/*
 * Base class for the mod's sigils, giving each one a CardInfo shortcut and a search for Steve on
 * the player's side of the board.
 */
using DiskCardGame;
using BepInEx.Logging;
using UnityEngine;

namespace InscryptionMinecraftMod.Sigils
{
    /// <summary>
    /// 全部印记的基类。
    /// </summary>
    public abstract class MCSigilBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;

        protected CardInfo CardInfo => Card.Info;

        /// <summary>找史蒂夫（MC_STEVE trait）。</summary>
        protected PlayableCard FindSteve()
        {
            var boardMgr = Singleton<BoardManager>.Instance;
            if (boardMgr == null)
                return null;

            // Returns the first player slot card that has the MC_STEVE trait, or null when there
            // is no such card or no BoardManager.
            foreach (var slot in boardMgr.PlayerSlotsCopy)
            {
                if (slot.Card != null && SigilHelpers.HasTrait(slot.Card.Info, "MC_STEVE"))
                    return slot.Card;
            }
            return null;
        }
    }
}
