using DiskCardGame;
using System.Collections;
namespace InscryptionMinecraftMod.Sigils { public class CarryBehaviour : MCSigilBehaviour { public static Ability ability; public override Ability Ability => ability; public override bool RespondsToResolveOnBoard() { return true; } public override IEnumerator OnResolveOnBoard() { yield return ReflectionHelper.DrawCardFromDeck(); LogHelper.Log("Carry: drew 1 card"); } } }
