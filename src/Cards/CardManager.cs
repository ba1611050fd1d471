/*
 * Registers every card the mod adds, in six groups that RegisterAllCards runs in a fixed order:
 * the fox and Steve, tiered weapons, tiered armour, extra tools and gear, mobs, and materials. The
 * weapon and armour groups build their cards from tuple tables with one row per material tier, so
 * each tier's stats sit in one row. The groups hold 2, 30, 24, 10, 6 and 16 cards, which add up to
 * the 88 in the closing log line. That text does not change when cards are added or removed.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionMinecraftMod.Sigils;

namespace InscryptionMinecraftMod.Cards
{
    public static class CardManager
    {
        internal const string ModPrefix = "MC"; // 统一 MC_ 前缀

        /// <summary>注册全部卡牌。</summary>
        public static void RegisterAllCards()
        {
            RegisterCreatureCards();
            RegisterWeaponCards();
            RegisterArmorCards();
            RegisterSupplementCards();
            RegisterMobCards();
            RegisterMaterialCards();
            LogHelper.Log("All 88 cards registered");
        }

        /// <summary>
        /// Steve is the only card flagged isSteve, and the fox is the only card given InfiniteItem.
        /// </summary>
        private static void RegisterCreatureCards()
        {
            // ── 随从 ──
            CardHelper.New(name: "fox", displayName: "狐狸", description: "唯一的随从卡，负责产出道具",
                attack: 1, health: 5, bonesCost: 0, bloodCost: 2,
                sigils: new[] { SigilIds.InfiniteItem });

            // ── 主体 ──
            CardHelper.New(name: "steve", displayName: "史蒂夫",
                description: "唯一主体卡，所有装备最终都叠到他身上。血量归零即本局失败。",
                attack: 1, health: 10, bonesCost: 0, bloodCost: 0,
                isSteve: true);
        }

        private static void RegisterWeaponCards()
        {
            // 6 族 × 5 = 30 张武器卡（剑 / 斧 / 镐 / 铲 / 锄）
            foreach (var wt in new (string t, string tn, int sw, int ax, int pk, int sh, int ho)[] {
                ("wood", "木", 4, 6, 4, 2, 2), ("stone", "石", 6, 8, 6, 2, 2), ("gold", "金", 8, 12, 8, 2, 2),
                ("iron", "铁", 9, 11, 9, 2, 2), ("diamond", "钻石", 10, 12, 10, 4, 4), ("netherite", "下界合金", 12, 14, 12, 4, 4) })
            {
                // Each row holds the tier id, the display prefix, and the attack for sword, axe,
                // pickaxe, shovel and hoe. For example, the stone row yields stone_sword 6,
                // stone_axe 8 with JumpSlash, stone_pickaxe 6 with Mining, stone_shovel 2 and
                // stone_hoe 2.
                string t = wt.t, tn = wt.tn;
                CardHelper.NewWeapon(t + "_sword", tn + "剑", wt.sw);
                CardHelper.NewWeapon(t + "_axe", tn + "斧", wt.ax, extraSigils: new[] { SigilIds.JumpSlash });
                CardHelper.NewWeapon(t + "_pickaxe", tn + "镐", wt.pk, extraSigils: new[] { SigilIds.Mining });
                CardHelper.NewWeapon(t + "_shovel", tn + "铲", wt.sh);
                CardHelper.NewWeapon(t + "_hoe", tn + "锄", wt.ho);
            }
        }

        private static void RegisterArmorCards()
        {
            // 6 族 × 4 = 24 张防具卡（头 / 胸 / 腿 / 鞋）
            foreach (var at in new (string t, string tn, int hp, int ch, int lg, int bt)[] {
                ("leather", "皮革", 12, 14, 12, 11), ("chainmail", "锁链", 12, 12, 12, 11),
                ("iron", "铁", 14, 16, 14, 13), ("golden", "金", 11, 13, 11, 10),
                ("diamond", "钻石", 16, 18, 16, 15), ("netherite", "下界合金", 18, 20, 18, 17) })
            {
                // Each row holds the tier id, the display prefix, and the health for helmet,
                // chestplate, leggings and boots.
                string t = at.t, tn = at.tn;
                // Extra sigils depend only on the tier, so all four pieces of a tier share them.
                // Chainmail gets Thorns, golden gets Enchanting, diamond gets Durability, and
                // netherite gets both FireResist and Durability; leather and iron get none.
                var extra = new List<string>();
                if (t == "chainmail") extra.Add(SigilIds.Thorns);
                if (t == "netherite") extra.Add(SigilIds.FireResist);
                if (t == "diamond" || t == "netherite") extra.Add(SigilIds.Durability);
                if (t == "golden") extra.Add(SigilIds.Enchanting);

                // ToArray runs once per card, so no two cards hold the same array instance.
                CardHelper.NewArmor(t + "_helmet", tn + "头盔", at.hp, extra.ToArray());
                CardHelper.NewArmor(t + "_chestplate", tn + "胸甲", at.ch, extra.ToArray());
                CardHelper.NewArmor(t + "_leggings", tn + "腿", at.lg, extra.ToArray());
                CardHelper.NewArmor(t + "_boots", tn + "鞋", at.bt, extra.ToArray());
            }
        }

        private static void RegisterSupplementCards()
        {
            // The third positional argument is attack for NewWeapon and health for NewArmor. The
            // trident, shield, elytra, flint and steel and mace also pass a sigil array before the
            // description.
            CardHelper.NewWeapon("bow", "弓", 6, description: "远程武器");
            CardHelper.NewWeapon("crossbow", "弩", 8, description: "蓄力更强的远程武器");
            CardHelper.NewWeapon("trident", "三叉戟", 12, new[] { SigilIds.Throw }, "可选中任意一条线直击");
            CardHelper.NewArmor("shield", "盾牌", 18, new[] { SigilIds.Totem }, "副手防具；带图腾可抵命一次");
            CardHelper.NewArmor("elytra", "鞘翅", 10, new[] { SigilIds.JumpSlash }, "生命最低，但自带跳劈");
            CardHelper.NewWeapon("shears", "剪刀", 3, description: "工具类");
            CardHelper.NewWeapon("flint_and_steel", "打火石", 2, new[] { SigilIds.Smelting }, "熔炉无需燃料且产出翻倍");
            CardHelper.NewWeapon("fishing_rod", "钓鱼竿", 2, description: "工具类");
            CardHelper.NewWeapon("carrot_on_a_stick", "胡萝卜钓竿", 2, description: "工具类");
            // The mace's 3 is only its card attack. HeavyHit damage comes from
            // HeavyHitBehaviour.GetCurrentMaceAttack, which starts at 7 and adds 3 per stack,
            // giving 10, 13 and 16 after one, two and three hits.
            CardHelper.NewWeapon("mace", "重锤", 3, new[] { SigilIds.HeavyHit, SigilIds.HighJump }, "基础只有 3 攻，靠高跳叠层涨到 10/13/16…");
        }

        private static void RegisterMobCards()
        {
            // Mobs cost no bones; their blood cost is 1, except for the creeper and the wolf at 2.
            CardHelper.New("zombie", "僵尸", "基础杂兵", attack: 2, health: 4, bonesCost: 0, bloodCost: 1);
            CardHelper.New("skeleton", "骷髅", "远程杂兵", attack: 3, health: 2, bonesCost: 0, bloodCost: 1);
            CardHelper.New("creeper", "苦力怕", "一次性爆伤", attack: 4, health: 1, bonesCost: 0, bloodCost: 2);
            CardHelper.New("spider", "蜘蛛", "快速但虚弱", attack: 1, health: 3, bonesCost: 0, bloodCost: 1);
            CardHelper.New("wolf", "狼", "可驯服的均衡型", attack: 3, health: 3, bonesCost: 0, bloodCost: 2);
            CardHelper.New("pig", "猪", "纯肉盾", attack: 0, health: 4, bonesCost: 0, bloodCost: 1);
        }

        private static void RegisterMaterialCards()
        {
            // Some material names repeat a tier id used above (wood, stone, diamond) but never a
            // full card name, because weapons and armour always carry a suffix such as _sword or
            // _helmet.
            CardHelper.NewMaterial("wood", "木头", 1, description: "熔炉燃料");
            CardHelper.NewMaterial("cobblestone", "圆石", 2, description: "熔炉熔成石头");
            CardHelper.NewMaterial("stone", "石头", 2, description: "熔炉显现凭据（8 张）");
            CardHelper.NewMaterial("coal", "煤炭", 1, description: "熔炉备选燃料");
            CardHelper.NewMaterial("iron_ore", "铁矿石", 3, description: "熔炼→铁锭");
            CardHelper.NewMaterial("gold_ore", "金矿石", 3, description: "熔炼→金锭");
            CardHelper.NewMaterial("diamond_ore", "钻石矿石", 3, description: "熔炼→钻石");
            CardHelper.NewMaterial("netherite_scrap", "下界合金碎片", 2, description: "4 张合成下界合金锭");
            CardHelper.NewMaterial("iron_ingot", "铁锭", 2, description: "合成铁制装备");
            CardHelper.NewMaterial("gold_ingot", "金锭", 2, description: "合成金制装备");
            CardHelper.NewMaterial("diamond", "钻石", 2, description: "合成钻石制装备");
            CardHelper.NewMaterial("netherite_ingot", "下界合金锭", 2, description: "合成下界合金装备");
            CardHelper.NewMaterial("water_bucket", "水桶", 2, description: "下界门票（7 张）");
            CardHelper.NewMaterial("lava_bucket", "岩浆桶", 2, description: "下界门票（7 张）");
            CardHelper.NewMaterial("enchantment_book", "附魔书", 1, description: "给一件装备附一条");
            CardHelper.NewMaterial("apple", "苹果", 1, description: "献祭素材");
        }
    }
}
