/*
 * Declares the HighJump sigil's own static ability field so that registration can store its id;
 * the class adds no behaviour.
 */
using DiskCardGame;

namespace InscryptionMinecraftMod.Sigils
{
    // 高跳：每次跳劈叠 1 层（由重击的点击链路统一累加，这里只占位注册）。
    // 重锤：7 + 每层 3，可无限叠加。
    public class HighJumpBehaviour : MCSigilBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;
    }
}
