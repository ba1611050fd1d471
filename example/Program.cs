// The host's part: with the current directory as the game folder, it loads the plug-in as BepInEx does,
// sets up the stand-in game's battle, then runs one command a line from standard input (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionMinecraftMod;
using UnityEngine;

// The plug-in is loaded before the battle is built and before any command is read; its object is
// destroyed only after the loop ends.
var plugin = new GameObject("BepInEx_Manager").AddComponent<MinecraftModPlugin>();
GameHost.NewBattle();
string line;
// The loop stops at the end of input, when ReadLine returns null, or at a line that trims to quit;
// a blank line splits into no words and prints nothing.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0) Console.WriteLine(Execute(words));
}
// Destroying the plug-in's object unloads it, which also removes its Harmony patches, as the load
// tests check.
UnityEngine.Object.Destroy(plugin.gameObject);

/// <summary>Runs one command against the mod and says what happened.</summary>
static string Execute(string[] words)
{
    // The board holds the player's four lanes in order; the opponent's slots are reached through
    // each lane's opposingSlot.
    var board = BoardManager.Instance.PlayerSlotsCopy;
    var piles = CardDrawPiles.Instance;
    switch (words[0])
    {
        case "play":
        case "enemy":
            // A play or enemy command needs exactly three words, and Lane gives null for a lane
            // that isn't 1 to 4, so "play MC_fox 5" prints the usage line.
            CardSlot slot = words.Length == 3 ? Lane(board, words[2]) : null;
            if (slot == null) return "Usage: " + words[0] + " <card> <lane 1-4>";
            CardInfo info = Find(words[1]);
            if (info == null) return "Unknown card: " + words[1];
            // The enemy command fills the slot across from the lane, so "enemy MC_pig 1" faces the
            // player's lane 1; the taken-lane check comes after this switch so it tests the slot
            // that is actually filled.
            if (words[0] == "enemy") slot = slot.opposingSlot;
            if (slot.Card != null) return "That lane is taken";
            GameHost.PlayCard(info, slot);
            return "Played " + info.name;
        case "click":
            // A bad lane number and an empty lane both give a null card through the
            // null-conditional access.
            PlayableCard card = words.Length > 1 ? Lane(board, words[1])?.Card : null;
            if (card == null) return "No card of yours in that lane";
            // The sigil number defaults to 1 when it is missing or not an integer, so "click 2 x"
            // clicks the first activated sigil.
            int number = words.Length > 2 && int.TryParse(words[2], out int k) ? k : 1;
            return GameHost.ClickSigil(card, number) ? "Clicked" : "No such activated sigil";
        case "upkeep":
            GameHost.PlayerUpkeep();
            return "Upkeep done";
        case "attack":
            GameHost.Combat();
            return "Combat done";
        case "bones":
            if (words.Length != 2 || !int.TryParse(words[1], out int bones)) return "Usage: bones <n>";
            // This replaces the bone count rather than adding to it.
            ResourcesManager.Instance.playerBones = bones;
            return "Bones: " + bones;
        case "deck":
            // Every name is looked up first, so a single unknown name leaves the deck unchanged;
            // known cards are appended to the end of the deck.
            var cards = words.Skip(1).Select(Find).ToList();
            if (cards.Contains(null)) return "Unknown card in: " + string.Join(" ", words.Skip(1));
            piles.Deck.AddRange(cards);
            return "Deck: " + Names(piles.Deck);
        case "key":
            // The key name is parsed ignoring case, so "key h" presses KeyCode.H; Step runs one
            // frame with that key down.
            if (words.Length != 2 || !Enum.TryParse(words[1], true, out KeyCode key)) return "Usage: key <KeyCode>";
            PlayerLoop.Step(key);
            return "Pressed " + key;
        case "board":
            var life = LifeManager.Instance;
            // The output has one line per lane with attack/health or "-" on each side, then the
            // bones, deck and hand, then the damage on each side of the scale.
            return string.Join(Environment.NewLine, board.Select((slot, i) => $"Lane {i + 1}: {Show(slot.Card)} | opponent: {Show(slot.opposingSlot.Card)}"))
                + $"{Environment.NewLine}Bones: {ResourcesManager.Instance.playerBones}; deck: {Names(piles.Deck)}; hand: {Names(piles.Hand)}"
                + $"{Environment.NewLine}Scale: player {life.PlayerDamage}, opponent {life.OpponentDamage}";
        default:
            return "Unknown command: " + words[0];
    }
}

// Lane numbers are 1-based, so lane 1 is board[0]; any other text gives null.
static CardSlot Lane(List<CardSlot> board, string text) => int.TryParse(text, out int n) && n >= 1 && n <= 4 ? board[n - 1] : null;

// The name must match exactly, case included, and the first match is returned, or null when no
// card matches.
static CardInfo Find(string name) => ScriptableObjectLoader<CardInfo>.AllData.Find(card => card.name == name);

static string Show(PlayableCard card) => card == null ? "-" : $"{card.Info.name} {card.Attack}/{card.Health}";

// An empty list gives an empty string.
static string Names(List<CardInfo> cards) => string.Join(" ", cards.Select(card => card.name));
