using DiskCardGame;
namespace InscryptionMinecraftMod.Sigils { public class DurabilityBehaviour : MCSigilBehaviour { public static Ability ability; public override Ability Ability => ability; } }
