// Stand-in for the card game that loads the mod (namespace DiskCardGame), which can't be had here: the
// classes and members that src/ calls and patches, and the small host loop (play a card, upkeep, a
// click on a sigil, combat) that calls into them. Nothing is drawn and no turn order is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>The game's own abilities are not needed here; the mod's are numbers from 1000.</summary>
    public enum Ability { None }

    public enum Trait { None }

    /// <summary>The game's loaded data of one kind: every card or ability it knows, empty at start.</summary>
    public static class ScriptableObjectLoader<T>
    {
        public static List<T> AllData { get; } = new List<T>();
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public bool passive;
        public bool activated;
        public bool canStack;
        public bool opponentUsable;
        public bool keywordAbility;
        public string rulebookName;
        public string rulebookDescription;
        public Sprite pixelIcon;
    }

    public static class AbilitiesUtil
    {
        /// <summary>The ability's info from the game's ability list, else null.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AbilityInfo GetInfo(Ability ability) => ScriptableObjectLoader<AbilityInfo>.AllData.Find(info => info.ability == ability);
    }

    public class CardInfo : ScriptableObject
    {
        public string displayedName;
        public string description;
        public int baseAttack;
        public int baseHealth;
        public int cost;
        public int bonesCost;
        public List<Ability> abilities = new List<Ability>();
        public List<Trait> traits = new List<Trait>();
        public Sprite portraitTex;
        public Sprite pixelPortrait;

        public List<Ability> Abilities => abilities;
    }

    /// <summary>The one live manager of its kind, which the host sets up.</summary>
    public class Singleton<T> where T : class
    {
        public static T Instance { get; set; }
    }

    /// <summary>Four lanes a side; each player slot faces an opponent slot.</summary>
    public class BoardManager : Singleton<BoardManager>
    {
        private readonly List<CardSlot> _playerSlots = new List<CardSlot>();

        public BoardManager()
        {
            for (int i = 0; i < 4; i++)
            {
                var playerSlot = new CardSlot();
                var opponentSlot = new CardSlot { opposingSlot = playerSlot };
                playerSlot.opposingSlot = opponentSlot;
                _playerSlots.Add(playerSlot);
            }
        }

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(_playerSlots);
    }

    public class CardSlot
    {
        public PlayableCard Card { get; set; }
        public CardSlot opposingSlot;
    }

    /// <summary>A card on the board.</summary>
    public class PlayableCard : MonoBehaviour
    {
        public int temporaryAttack;
        private int _damageTaken;

        public CardInfo Info { get; set; }
        public CardSlot Slot { get; set; }
        public int Attack => Info.baseAttack + temporaryAttack;
        public int Health => Info.baseHealth - _damageTaken;

        /// <summary>Nothing blocks an attack in the plain game.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AttackIsBlocked(CardSlot opposingSlot) => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAttackDirectly(CardSlot opposingSlot) => opposingSlot.Card == null;

        /// <summary>The card dies at 0 health.</summary>
        public void TakeDamage(int damage, PlayableCard attacker)
        {
            _damageTaken += damage;
            if (Health <= 0) LeaveBoard();
        }

        /// <summary>Lowers the damage taken, below zero too, which raises health over the base.</summary>
        public void HealDamage(int amount) => _damageTaken -= amount;

        public IEnumerator Die(bool wasSacrifice)
        {
            LeaveBoard();
            yield break;
        }

        public IEnumerator ExitBoard(float tweenLength, Vector3 destinationOffset)
        {
            LeaveBoard();
            yield break;
        }

        private void LeaveBoard()
        {
            if (Slot != null) Slot.Card = null;
            Slot = null;
        }
    }

    /// <summary>A sigil's behaviour on a card; the host runs each trigger it responds to.</summary>
    public abstract class AbilityBehaviour : MonoBehaviour
    {
        public abstract Ability Ability { get; }

        public PlayableCard Card => GetComponent<PlayableCard>();

        public virtual bool RespondsToResolveOnBoard() => false;

        public virtual IEnumerator OnResolveOnBoard()
        {
            yield break;
        }

        public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;

        public virtual IEnumerator OnUpkeep(bool playerUpkeep)
        {
            yield break;
        }

        public virtual bool RespondsToActivatedAbility(Ability ability) => false;

        public virtual IEnumerator OnActivatedAbility()
        {
            yield break;
        }
    }

    /// <summary>Gives a card the behaviours of its abilities.</summary>
    public class CardTriggerHandler : MonoBehaviour
    {
        /// <summary>The game's class DiskCardGame.&lt;name&gt;, else null.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type GetType(string typeName) => typeof(CardTriggerHandler).Assembly.GetType("DiskCardGame." + typeName);

        public void AddAbility(Ability ability)
        {
            Type behaviour = GetType(ability.ToString());
            if (behaviour != null) gameObject.AddComponent(behaviour);
        }
    }

    /// <summary>The scale: damage dealt to each side.</summary>
    public class LifeManager : Singleton<LifeManager>
    {
        public int PlayerDamage { get; private set; }
        public int OpponentDamage { get; private set; }

        public IEnumerator ShowDamageSequence(int damage, int numWeights, bool toPlayer, float waitAfter)
        {
            if (toPlayer) PlayerDamage += damage;
            else OpponentDamage += damage;
            yield break;
        }
    }

    public class ResourcesManager : Singleton<ResourcesManager>
    {
        public int playerBones;

        public void SpendBones(int amount) => playerBones -= amount;
    }

    public class CardDrawPiles : Singleton<CardDrawPiles>
    {
        public List<CardInfo> Deck { get; } = new List<CardInfo>();
        public List<CardInfo> Hand { get; } = new List<CardInfo>();

        /// <summary>Moves the deck's top card, its first, to the hand.</summary>
        public IEnumerator DrawCardFromDeck()
        {
            if (Deck.Count == 0) yield break;
            Hand.Add(Deck[0]);
            Deck.RemoveAt(0);
        }
    }

    /// <summary>The host loop: what the game does when the player acts.</summary>
    public static class GameHost
    {
        /// <summary>A new board, scale, bones and draw piles.</summary>
        public static void NewBattle()
        {
            BoardManager.Instance = new BoardManager();
            LifeManager.Instance = new LifeManager();
            ResourcesManager.Instance = new ResourcesManager();
            CardDrawPiles.Instance = new CardDrawPiles();
        }

        /// <summary>Puts the card into the slot with its abilities' behaviours, then resolves it on the board.</summary>
        public static PlayableCard PlayCard(CardInfo info, CardSlot slot)
        {
            var cardObject = new GameObject(info.name);
            var card = cardObject.AddComponent<PlayableCard>();
            card.Info = info;
            card.Slot = slot;
            slot.Card = card;
            var handler = cardObject.AddComponent<CardTriggerHandler>();
            foreach (Ability ability in info.Abilities) handler.AddAbility(ability);
            foreach (var behaviour in cardObject.GetComponents<AbilityBehaviour>())
                if (behaviour.RespondsToResolveOnBoard()) Run(behaviour.OnResolveOnBoard());
            return card;
        }

        /// <summary>The player's upkeep, for every card on the board.</summary>
        public static void PlayerUpkeep()
        {
            foreach (var slot in BoardManager.Instance.PlayerSlotsCopy)
                foreach (var card in new[] { slot.Card, slot.opposingSlot.Card })
                    if (card != null)
                        foreach (var behaviour in card.gameObject.GetComponents<AbilityBehaviour>())
                            if (behaviour.RespondsToUpkeep(true)) Run(behaviour.OnUpkeep(true));
        }

        /// <summary>A click on the card's activated sigil, the number-th of them from 1; false when there is none.</summary>
        public static bool ClickSigil(PlayableCard card, int number = 1)
        {
            var activated = card.Info.Abilities.FindAll(ability => AbilitiesUtil.GetInfo(ability)?.activated == true);
            if (number < 1 || number > activated.Count) return false;
            foreach (var behaviour in card.gameObject.GetComponents<AbilityBehaviour>())
                if (behaviour.RespondsToActivatedAbility(activated[number - 1])) Run(behaviour.OnActivatedAbility());
            return true;
        }

        /// <summary>The player's cards strike, then the opponent's.</summary>
        public static void Combat()
        {
            foreach (var slot in BoardManager.Instance.PlayerSlotsCopy) Strike(slot, false);
            foreach (var slot in BoardManager.Instance.PlayerSlotsCopy) Strike(slot.opposingSlot, true);
        }

        /// <summary>A card with attack above 0 strikes: not when blocked, on the scale when it may attack directly, else the opposing card.</summary>
        private static void Strike(CardSlot slot, bool toPlayer)
        {
            var card = slot.Card;
            if (card == null || card.Attack <= 0 || card.AttackIsBlocked(slot.opposingSlot)) return;
            if (card.CanAttackDirectly(slot.opposingSlot)) Run(LifeManager.Instance.ShowDamageSequence(card.Attack, card.Attack, toPlayer, 0f));
            else slot.opposingSlot.Card.TakeDamage(card.Attack, card);
        }

        /// <summary>Runs a coroutine to its end, nested ones included.</summary>
        public static void Run(IEnumerator routine)
        {
            while (routine.MoveNext())
                if (routine.Current is IEnumerator nested) Run(nested);
        }
    }
}
