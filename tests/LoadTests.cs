/*
 * Checks what loading the plug-in leaves behind: the banner and count lines in the log, the
 * abilities and cards it registers with their stats, sigils, traits and portraits, the hotkeys
 * with their config override, and the removal of patches on unload. Every test shares one
 * ModFixture load through the "mod" collection. The constructor drains the log with TakeLog so
 * that each test sees only its own lines, while LoadLog keeps the lines written during the load.
 * The unload test destroys that shared plug-in, so it reapplies the patches afterwards so that the
 * tests still to run work against a patched game.
 */
using System.Linq;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionMinecraftMod.Patches;
using InscryptionMinecraftMod.Sigils;
using UnityEngine;
using Xunit;

namespace InscryptionMinecraftMod.Tests
{
    /// <summary>The load, what it registers, the hotkeys and the unload.</summary>
    [Collection("mod")]
    public class LoadTests
    {
        private readonly ModFixture _mod;

        public LoadTests(ModFixture mod)
        {
            _mod = mod;
            // This discards log lines left by earlier tests or by the load.
            mod.TakeLog();
        }

        [Fact]
        public void LoadLogsTheBannerAndRegistersSigilsCardsAndPatches()
        {
            Assert.Contains("[Info   :Inscryption Minecraft Mod] ====== Inscryption Minecraft Mod v0.1.0 ======", _mod.LoadLog);
            Assert.Contains("Harmony patches applied", _mod.LoadLog);
            Assert.Contains("[MC] KeyInputPatch applied", _mod.LoadLog);
            // These counts agree with the 16 ability ids and 88 cards checked below.
            Assert.Contains("[MC] Registered 16 sigils", _mod.LoadLog);
            Assert.Contains("[MC] All 88 cards registered", _mod.LoadLog);
            Assert.True(Harmony.HasAnyPatches(MinecraftModPlugin.PluginGUID));
        }

        [Fact]
        public void SigilsAreInTheGamesAbilityList()
        {
            var infos = ScriptableObjectLoader<AbilityInfo>.AllData;
            // The game's ability list holds exactly the mod's sigils, with consecutive ids 1000 to
            // 1015 in registration order.
            Assert.Equal(Enumerable.Range(1000, 16), infos.Select(info => (int)info.ability));
            AbilityInfo heavyHit = infos.Single(info => info.ability == SigilAbilityMap.Map[SigilIds.HeavyHit]);
            Assert.Equal("重击", heavyHit.rulebookName);
            Assert.Equal("点击触发，叠 1 层高跳", heavyHit.rulebookDescription);
            // Exactly four sigils are activated, and the comparison follows the order of
            // SigilIds.All.
            Assert.Equal(new[] { SigilIds.WeaponEquip, SigilIds.ArmorEquip, SigilIds.HeavyHit, SigilIds.Throw },
                SigilIds.All.Where(id => infos.Single(info => info.ability == SigilAbilityMap.Map[id]).activated));
            Assert.Equal(SigilAbilityMap.Map[SigilIds.Throw], ThrowBehaviour.ability);
            // DeclaresActivatedHook is private and static, so it is reached by reflection; a
            // subclass that declares nothing must still count, so the check has to see inherited
            // methods.
            var declaresActivated = typeof(AbilityManager).GetMethod("DeclaresActivatedHook", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True((bool)declaresActivated.Invoke(null, new object[] { typeof(FarThrowBehaviour) }));
            Assert.Equal(5, infos.Single(info => info.ability == MiningBehaviour.ability).pixelIcon.texture.width);
        }

        /// <summary>An activated sigil that only inherits its activation hook.</summary>
        private class FarThrowBehaviour : ThrowBehaviour { }

        [Fact]
        public void CardsAreInTheGamesCardListWithStatsSigilsAndTags()
        {
            var cards = ScriptableObjectLoader<CardInfo>.AllData;
            // The card list holds all 88 cards and only the mod's cards, each name starting with
            // MC_.
            Assert.Equal(88, cards.Count);
            Assert.All(cards, card => Assert.StartsWith("MC_", card.name));

            CardInfo axe = ModFixture.Card("MC_iron_axe");
            Assert.Equal((11, 1), (axe.baseAttack, axe.baseHealth));
            // The comparison follows the order in which the card lists its sigils.
            Assert.Equal(new[] { WeaponEquipBehaviour.ability, JumpSlashBehaviour.ability }, axe.Abilities);
            Assert.True(SigilHelpers.HasTrait(axe, "MC_EQUIPMENT"));

            CardInfo boots = ModFixture.Card("MC_netherite_boots");
            Assert.Equal((0, 17), (boots.baseAttack, boots.baseHealth));
            Assert.Equal(new[] { ArmorEquipBehaviour.ability, FireResistBehaviour.ability, DurabilityBehaviour.ability }, boots.Abilities);

            CardInfo fox = ModFixture.Card("MC_fox");
            // The tuple holds the displayed name, attack, health, cost and bones cost, so the fox
            // costs 2 and no bones.
            Assert.Equal(("狐狸", 1, 5, 2, 0), (fox.displayedName, fox.baseAttack, fox.baseHealth, fox.cost, fox.bonesCost));
            Assert.Equal(new[] { InfiniteItemBehaviour.ability }, fox.Abilities);

            CardInfo steve = ModFixture.Card("MC_steve");
            Assert.True(SigilHelpers.HasTrait(steve, "MC_STEVE"));
            Assert.False(SigilHelpers.HasTrait(steve, "MC_EQUIPMENT"));
            Assert.Equal(new[] { MaterialBehaviour.ability }, ModFixture.Card("MC_apple").Abilities);
        }

        [Fact]
        public void PortraitsLandOnTheirCardWithTheImagesSize()
        {
            CardInfo sword = ModFixture.Card("MC_iron_sword");
            // The sword's two portraits are separate images, 3x2 and 5x4, and each texture keeps
            // its image's size.
            Assert.Equal((3, 2), (sword.portraitTex.texture.width, sword.portraitTex.texture.height));
            Assert.Equal((5, 4), (sword.pixelPortrait.texture.width, sword.pixelPortrait.texture.height));

            CardInfo axe = ModFixture.Card("MC_iron_axe");
            // The axe's pixel portrait is the same object as its portrait, while the gold axe has
            // no portrait at all.
            Assert.Same(axe.portraitTex, axe.pixelPortrait);
            Assert.Null(ModFixture.Card("MC_gold_axe").portraitTex);
        }

        [Fact]
        public void KeyLogsItsLineOnceInTheFrameItGoesDown()
        {
            // Step(KeyCode.H) is a frame with H down and Step() a frame with no key down, so the
            // line must appear once across both frames and the exit action must not fire.
            PlayerLoop.Step(KeyCode.H);
            PlayerLoop.Step();
            string log = _mod.TakeLog();
            Assert.Single(log.Split('\n'), line => line.EndsWith("[MC] H: Enter home map"));
            Assert.DoesNotContain("Exit", log);
        }

        [Fact]
        public void KeySetInTheConfigFileReplacesItsDefault()
        {
            // The label in the log stays O while the key comes from the config file: pressing O
            // logs nothing here, pressing P logs the O line, and the exit-forest key reads Q.
            PlayerLoop.Step(KeyCode.O);
            Assert.DoesNotContain("O: Exit", _mod.TakeLog());
            PlayerLoop.Step(KeyCode.P);
            Assert.Contains("[MC] O: Exit", _mod.TakeLog());
            Assert.Equal(KeyCode.Q, Plugin.ExitForestKey.Value);
        }

        [Fact]
        public void DestroyingThePluginRemovesItsPatches()
        {
            // The finally block restores the shared load even when the assertion fails.
            try
            {
                // Destroying the object unloads the plug-in, which unpatches everything under its
                // GUID.
                Object.Destroy(_mod.Plugin.gameObject);
                Assert.False(Harmony.HasAnyPatches(MinecraftModPlugin.PluginGUID));
            }
            finally
            {
                // The other tests share this load: its patches come back as Awake applies them.
                var harmony = new Harmony(MinecraftModPlugin.PluginGUID);
                EquipmentPatch.Apply(harmony);
                AbilityDispatchPatch.Apply(harmony);
            }
        }
    }
}
