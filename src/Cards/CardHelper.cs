using System.Collections.Generic;
using DiskCardGame;
using InscryptionMinecraftMod.Sigils;
using UnityEngine;

namespace InscryptionMinecraftMod.Cards
{
    /// <summary>
    /// Builds the mod's cards and adds them to the game's card list.
    /// </summary>
    public static class CardHelper
    {
        /// <summary>
        /// A card named MC_{name} with those stats and costs, and the sigils of the given IDs.
        /// isSteve marks the main card, Steve.
        /// </summary>
        public static CardInfo New(string name, string displayName, string description, int attack, int health, int bonesCost, int bloodCost, string[] sigils = null, bool isSteve = false)
        {
            CardInfo info = ScriptableObject.CreateInstance<CardInfo>();
            info.name = CardManager.ModPrefix + "_" + name;
            info.displayedName = displayName;
            info.description = description;
            info.baseAttack = attack;
            info.baseHealth = health;
            info.bonesCost = bonesCost;
            info.cost = bloodCost;
            foreach (string id in sigils ?? new string[0])
                if (SigilAbilityMap.Map.TryGetValue(id, out Ability ability)) info.abilities.Add(ability);
            if (isSteve) CardTags.Add(info.name, "MC_STEVE");
            CardArt.Apply(info);
            AbilityManager.GetAllData(typeof(CardInfo))?.Add(info);
            return info;
        }

        /// <summary>Equipment with that attack and health 1: WeaponEquip, then the extra sigils.</summary>
        public static CardInfo NewWeapon(string name, string displayName, int attack, string[] extraSigils = null, string description = null)
        {
            return NewEquipment(name, displayName, description, attack, 1, SigilIds.WeaponEquip, extraSigils);
        }

        /// <summary>Equipment with that health and attack 0: ArmorEquip, then the extra sigils.</summary>
        public static CardInfo NewArmor(string name, string displayName, int health, string[] extraSigils = null, string description = null)
        {
            return NewEquipment(name, displayName, description, 0, health, SigilIds.ArmorEquip, extraSigils);
        }

        /// <summary>A material with that health, attack 0 and the Material sigil.</summary>
        public static CardInfo NewMaterial(string name, string displayName, int health, string description = null)
        {
            return New(name, displayName, description, 0, health, 0, 0, new[] { SigilIds.Material });
        }

        private static CardInfo NewEquipment(string name, string displayName, string description, int attack, int health, string equipSigil, string[] extraSigils)
        {
            var sigils = new List<string> { equipSigil };
            sigils.AddRange(extraSigils ?? new string[0]);
            CardInfo info = New(name, displayName, description, attack, health, 0, 0, sigils.ToArray());
            CardTags.Add(info.name, "MC_EQUIPMENT");
            return info;
        }
    }

    /// <summary>
    /// The mod's own tags by card name, which the game's Trait enum has no room for.
    /// </summary>
    public static class CardTags
    {
        private static readonly Dictionary<string, HashSet<string>> _tags = new Dictionary<string, HashSet<string>>();

        public static void Add(string cardName, string tag)
        {
            if (!_tags.TryGetValue(cardName, out HashSet<string> tags)) _tags[cardName] = tags = new HashSet<string>();
            tags.Add(tag);
        }

        public static bool Has(string cardName, string tag)
        {
            return cardName != null && _tags.TryGetValue(cardName, out HashSet<string> tags) && tags.Contains(tag);
        }
    }
}
