using DiskCardGame;
using System.Collections;
namespace InscryptionMinecraftMod.Sigils { public class InfiniteItemBehaviour : MCSigilBehaviour { public static Ability ability; public override Ability Ability => ability; public override bool RespondsToUpkeep(bool playerUpkeep) { return playerUpkeep; } public override IEnumerator OnUpkeep(bool playerUpkeep) { int bones = ReflectionHelper.GetPlayerBones(); if (bones < 5) { LogHelper.Log("Not enough bones (need 5)"); yield break; } ReflectionHelper.SpendBones(5); LogHelper.Log("Paid 5 bones for item"); yield break; } } }
