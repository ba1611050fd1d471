/*
 * Registers every sigil with the game once, turning each id into an Ability through
 * AbilityManager.New. For each sigil, Register records the new Ability in SigilAbilityMap under
 * its id. It also writes the Ability into the behaviour class's static ability field, which the
 * behaviours compare against when deciding whether to respond.
 */
using System;
using System.Reflection;
using DiskCardGame;

namespace InscryptionMinecraftMod.Sigils
{
    public static class SigilManager
    {
        private static bool _registered;
        private const string Guid = MinecraftModPlugin.PluginGUID;

        public static void RegisterAllSigils()
        {
            if (_registered)
            {
                return;
            }

            // The flag is set before any Register call, so a second call returns even if some
            // sigils failed the first time.
            _registered = true;

            Register(SigilIds.InfiniteItem, "无限道具", "花费 5 骨币，随机获得 1 个道具",   typeof(InfiniteItemBehaviour));
            Register(SigilIds.WeaponEquip,  "武器装备", "点击印记：史蒂夫攻击 +(本卡攻击 − 1)，此卡退场", typeof(WeaponEquipBehaviour));
            Register(SigilIds.JumpSlash,    "跳劈",     "跳劈时攻击额外 +2", typeof(JumpSlashBehaviour));
            Register(SigilIds.ArmorEquip,   "防护装备", "点击印记：史蒂夫生命上限 +(本卡生命 − 10)，此卡退场", typeof(ArmorEquipBehaviour));
            Register(SigilIds.Material,     "材料",     "被节点读取的计数凭据",   typeof(MaterialBehaviour));
            Register(SigilIds.Mining,       "采矿",     "在场时矿产节点多判定 1 张",   typeof(MiningBehaviour));
            Register(SigilIds.Smelting,     "熔炼",     "熔炉无需燃料且产出翻倍",   typeof(SmeltingBehaviour));
            Register(SigilIds.FireResist,   "抗火",     "下界不受岩浆伤害",   typeof(FireResistBehaviour));

            Register(SigilIds.Durability,   "耐久",     "转移时不扣惩罚项",   typeof(DurabilityBehaviour));
            Register(SigilIds.Enchanting,   "附魔亲和", "可附魔，可叠 2 条",   typeof(EnchantingBehaviour));
            Register(SigilIds.Carry,        "搬运",     "上场时抽 1 张牌",   typeof(CarryBehaviour));
            Register(SigilIds.Thorns,       "荆棘",     "史蒂夫被攻击时反伤 1 点",   typeof(ThornsBehaviour));
            Register(SigilIds.Totem,        "图腾",     "史蒂夫生命归零可抵命一次",  typeof(TotemBehaviour));
            Register(SigilIds.HeavyHit,     "重击",     "点击触发，叠 1 层高跳",   typeof(HeavyHitBehaviour));
            Register(SigilIds.HighJump,     "高跳",     "每层 +3 攻击，可无限叠加",   typeof(HighJumpBehaviour));
            Register(SigilIds.Throw,        "投掷",     "可选中任意线直击，投出后回手",   typeof(ThrowBehaviour));

            LogHelper.Log($"Registered {SigilIds.All.Length} sigils");
        }

        // ── 注册帮手 ──

        private static void Register(string id, string name, string desc, Type behaviourType)
        {
            try
            {
                AbilityRegistrationInfo info = AbilityManager.New(Guid, name, desc, behaviourType, SigilIcon.Get(id));
                SigilAbilityMap.Map[id] = info.ability;

                // GetField with Public | Static finds only a field declared on the behaviour type
                // itself, not the base class's field, so each behaviour needs its own ability
                // field. A type without one is skipped by the null check.
                FieldInfo field = behaviourType.GetField("ability", BindingFlags.Public | BindingFlags.Static);
                field?.SetValue(null, info.ability);

                LogHelper.Log($"  Sigil: {name} ({id})");
            }
            catch (Exception e)
            {
                // Failures are caught per sigil, so the later sigils still register. The failed id
                // stays out of the map, and HasAbility returns false for it.
                LogHelper.LogError($"  Sigil failed [{id}]: {e.Message}");
            }
        }
    }
}
