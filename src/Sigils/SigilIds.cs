/*
 * Holds every sigil's string id as a constant, plus the array All listing all sixteen.
 * SigilManager's final log line reports the length of All, so an id registered there but not added
 * to All would not be counted.
 */
namespace InscryptionMinecraftMod.Sigils
{
    /// <summary>
    /// 印记 ID 注册表 —— 全文件只引这一份，改名只动这里。
    /// 印记身份判定恒用这些显式 ID + <see cref="SigilHelpers.HasAbility"/>。
    /// </summary>
    public static class SigilIds
    {
        /// <summary>
        /// Each id is also the icon file name that SigilIcon looks up, so MC_Mining expects
        /// MC_Mining.png. Renaming a constant changes which file is loaded.
        /// </summary>
        public const string InfiniteItem = "MC_InfiniteItem";
        public const string WeaponEquip  = "MC_WeaponEquip";
        public const string JumpSlash    = "MC_JumpSlash";
        public const string ArmorEquip   = "MC_ArmorEquip";
        public const string Material     = "MC_Material";
        public const string Mining       = "MC_Mining";
        public const string Smelting     = "MC_Smelting";
        public const string FireResist   = "MC_FireResist";
        public const string Durability   = "MC_Durability";
        public const string Enchanting   = "MC_Enchanting";
        public const string Carry        = "MC_Carry";
        public const string Thorns       = "MC_Thorns";
        public const string Totem        = "MC_Totem";
        public const string HeavyHit     = "MC_HeavyHit";
        public const string HighJump     = "MC_HighJump";
        public const string Throw        = "MC_Throw";

        /// <summary>全部印记。</summary>
        public static readonly string[] All =
        {
            InfiniteItem, WeaponEquip, JumpSlash, ArmorEquip, Material, Mining, Smelting,
            FireResist, Durability, Enchanting, Carry, Thorns, Totem, HeavyHit,
            HighJump, Throw
        };
    }
}
