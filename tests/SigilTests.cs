/*
 * Plays the mod's cards on a new battle and checks each sigil's effect on health, bones, the
 * scale, the hand and deck, and the log. xUnit builds a new instance for each test while the
 * plug-in load is shared through the "mod" collection, so the constructor rebuilds the board and
 * clears the mod's static state and the log every time. Play and Enemy put a card in a 1-based
 * lane on the player's side or in the opposing slot. GameHost then runs upkeep, combat and sigil
 * clicks through the mod's patches.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionMinecraftMod.Sigils;
using UnityEngine;
using Xunit;

namespace InscryptionMinecraftMod.Tests
{
    /// <summary>Each sigil on a fresh board, through the game's host loop and the mod's patches.</summary>
    [Collection("mod")]
    public class SigilTests
    {
        private readonly ModFixture _mod;
        private readonly List<CardSlot> _lanes;

        public SigilTests(ModFixture mod)
        {
            _mod = mod;
            // NewBattle has to come before the slots are read, so that _lanes points at the new
            // board rather than the last one.
            GameHost.NewBattle();
            // Static state such as the mace's stacks and the equipped signals outlives a test, so
            // it is cleared here.
            SigilState.ResetAll();
            EquippedSignals.Clear();
            _lanes = BoardManager.Instance.PlayerSlotsCopy;
            mod.TakeLog();
        }

        private PlayableCard Play(string name, int lane) => GameHost.PlayCard(ModFixture.Card(name), _lanes[lane - 1]);

        private PlayableCard Enemy(string name, int lane) => GameHost.PlayCard(ModFixture.Card(name), _lanes[lane - 1].opposingSlot);

        [Fact]
        public void PlayedCardGetsTheModsBehavioursAndTheGameReadsItsInfo()
        {
            PlayableCard mace = Play("MC_mace", 1);
            // The components follow the card's sigil order: weapon equip, heavy hit, high jump.
            Assert.Equal(new[] { typeof(WeaponEquipBehaviour), typeof(HeavyHitBehaviour), typeof(HighJumpBehaviour) },
                mace.gameObject.GetComponents<AbilityBehaviour>().Select(behaviour => behaviour.GetType()));
            Assert.True(AbilitiesUtil.GetInfo(HeavyHitBehaviour.ability).activated);
            Assert.True(AbilitiesUtil.GetInfo(HighJumpBehaviour.ability).passive);
            // Names the mod doesn't know still reach the game's own classes.
            Assert.Equal(typeof(CardSlot), mace.GetComponent<CardTriggerHandler>().GetType("CardSlot"));
        }

        [Fact]
        public void EquipmentNeverAttacksWhileOtherCardsDo()
        {
            PlayableCard pig = Enemy("MC_pig", 1);
            Play("MC_iron_sword", 1);
            Play("MC_diamond_sword", 2);
            Play("MC_iron_helmet", 3);
            Play("MC_zombie", 4);
            GameHost.Combat();
            // Only the zombie may attack: any sword or helmet attack would lower the pig's 4
            // health or add to the 2 damage on the opponent's side of the scale.
            Assert.Equal(4, pig.Health);
            Assert.Equal(2, LifeManager.Instance.OpponentDamage);
        }

        [Fact]
        public void FoxPaysFiveBonesAtUpkeepOrLogsThatItNeedsThem()
        {
            Play("MC_fox", 1);
            ResourcesManager.Instance.playerBones = 7;
            GameHost.PlayerUpkeep();
            // Bones go from 7 to 2, so exactly 5 are paid; at the next upkeep 2 is less than 5, so
            // nothing is taken and the shortfall is logged.
            Assert.Equal(2, ResourcesManager.Instance.playerBones);
            Assert.Contains("[MC] Paid 5 bones for item", _mod.TakeLog());
            GameHost.PlayerUpkeep();
            Assert.Equal(2, ResourcesManager.Instance.playerBones);
            Assert.Contains("[MC] Not enough bones (need 5)", _mod.TakeLog());
        }

        [Fact]
        public void WeaponClickArmsSteveThenLeavesOrStaysWithoutSteve()
        {
            PlayableCard sword = Play("MC_diamond_sword", 2);
            // With no Steve on the board, the click only logs and the sword stays in lane 2; once
            // Steve is in lane 1, the same click sets his attack to 10 and the sword leaves.
            GameHost.ClickSigil(sword);
            Assert.Contains("[MC] Steve not found", _mod.TakeLog());
            Assert.Same(sword, _lanes[1].Card);

            PlayableCard steve = Play("MC_steve", 1);
            GameHost.ClickSigil(sword);
            Assert.Equal(10, steve.Attack);
            Assert.Null(_lanes[1].Card);
        }

        [Fact]
        public void ArmourClickRaisesStevesHealthSetsItsSignalAndLeaves()
        {
            PlayableCard steve = Play("MC_steve", 1);
            GameHost.ClickSigil(Play("MC_iron_chestplate", 2));
            // Each equipped piece adds to Steve's health, which reads 16 after the chestplate and
            // 32 after the helmet; every piece leaves lane 2, so the next one can be played there.
            Assert.Equal(16, steve.Health);
            Assert.Null(_lanes[1].Card);
            GameHost.ClickSigil(Play("MC_diamond_helmet", 2));
            Assert.Equal(32, steve.Health);
            // Helmets and chestplates set neither signal, while the boots and the shield together
            // set both, without telling which piece sets which.
            Assert.False(ThornsBehaviour.HasThornsEquipped() || TotemBehaviour.HasTotemEquipped());
            GameHost.ClickSigil(Play("MC_chainmail_boots", 2));
            GameHost.ClickSigil(Play("MC_shield", 2));
            Assert.True(ThornsBehaviour.HasThornsEquipped() && TotemBehaviour.HasTotemEquipped());
        }

        [Fact]
        public void CarryDrawsTheDecksTopCardWhenPlayed()
        {
            // A blank card with only Carry keeps any other sigil from acting when it is played.
            CardInfo carrier = ScriptableObject.CreateInstance<CardInfo>();
            carrier.abilities.Add(CarryBehaviour.ability);
            CardDrawPiles.Instance.Deck.AddRange(new[] { ModFixture.Card("MC_apple"), ModFixture.Card("MC_wood") });
            GameHost.PlayCard(carrier, _lanes[0]);
            // The top of the deck is its first entry, so apple moves to the hand and wood stays in
            // the deck.
            Assert.Equal(new[] { ModFixture.Card("MC_apple") }, CardDrawPiles.Instance.Hand);
            Assert.Equal(new[] { ModFixture.Card("MC_wood") }, CardDrawPiles.Instance.Deck);
        }

        [Fact]
        public void MaceHitsHarderEachTimeAndReachesTheOpponentThroughAnEmptyLane()
        {
            PlayableCard target = Enemy("MC_netherite_chestplate", 1);
            PlayableCard mace = Play("MC_mace", 1);
            GameHost.ClickSigil(mace, 2);
            GameHost.ClickSigil(mace, 2);
            // The netherite chestplate starts at 20 health and takes 7 then 10 from the two clicks
            // on sigil 2.
            Assert.Equal(20 - 7 - 10, target.Health);
            // The second mace's lane is empty across the board, so its hit of 13 goes to the
            // opponent's side of the scale; its stacks are shared with the first mace, giving 3
            // after three clicks.
            GameHost.ClickSigil(Play("MC_mace", 2), 2);
            Assert.Equal((0, 13), (LifeManager.Instance.PlayerDamage, LifeManager.Instance.OpponentDamage));
            Assert.Equal(3, SigilState.MaceHighJumpStacks);
        }

        [Fact]
        public void TridentThrowsItsAttackThenLeavesTheBoard()
        {
            PlayableCard target = Enemy("MC_netherite_chestplate", 1);
            GameHost.ClickSigil(Play("MC_trident", 1), 2);
            // The throw takes the chestplate from 20 to 8, a hit of 12, and the trident leaves
            // lane 1; the unopposed second throw puts the same 12 on the scale.
            Assert.Equal(8, target.Health);
            Assert.Null(_lanes[0].Card);
            GameHost.ClickSigil(Play("MC_trident", 2), 2);
            Assert.Equal((0, 12), (LifeManager.Instance.PlayerDamage, LifeManager.Instance.OpponentDamage));
            Assert.Null(_lanes[1].Card);
        }

        [Fact]
        public void BoardAndEquipmentQueries()
        {
            // On an empty board both queries are false.
            Assert.False(SmeltingBehaviour.HasSmeltingOnBoard() || FireResistBehaviour.HasFireResistOnBoard());
            Play("MC_iron_pickaxe", 1);
            Play("MC_diamond_pickaxe", 2);
            Play("MC_flint_and_steel", 3);
            Play("MC_netherite_boots", 4);
            Enemy("MC_wood_pickaxe", 1);
            // The enemy's wood pickaxe is on the board as well, and the expected bonus is 2.
            Assert.Equal(2, MiningBehaviour.GetMiningBonusOnBoard());
            Assert.True(SmeltingBehaviour.HasSmeltingOnBoard() && FireResistBehaviour.HasFireResistOnBoard());

            // Only one totem can be consumed until the state is reset: a second signal alone
            // fails, but after ResetAll, which doesn't clear EquippedSignals, the remaining signal
            // succeeds.
            Assert.False(TotemBehaviour.TryConsumeTotem());
            EquippedSignals.Add(SigilIds.Totem);
            Assert.True(TotemBehaviour.TryConsumeTotem());
            EquippedSignals.Add(SigilIds.Totem);
            Assert.False(TotemBehaviour.TryConsumeTotem());
            SigilState.ResetAll();
            Assert.True(TotemBehaviour.TryConsumeTotem());

            Assert.True(EnchantingBehaviour.CanEnchant(ModFixture.Card("MC_golden_boots")));
            Assert.False(EnchantingBehaviour.CanEnchant(ModFixture.Card("MC_steve")));
            Assert.False(EnchantingBehaviour.CanEnchant(ModFixture.Card("MC_fox")));
        }

        [Fact]
        public void TextureManagerGivesTheResourceOrAPlaceholder()
        {
            Texture frame = TextureManager.GetTexture("ui/frame");
            Assert.Equal((3, 2), (frame.width, frame.height));
            Texture placeholder = TextureManager.GetTexture("ui/missing");
            // A missing path gives a 114x94 placeholder named after the requested path.
            Assert.Equal((114, 94, "ui/missing"), (placeholder.width, placeholder.height, placeholder.name));
        }
    }
}
