using DiskCardGame;
namespace InscryptionMinecraftMod.Sigils { public class MaterialBehaviour : MCSigilBehaviour { public static Ability ability; public override Ability Ability => ability; } }
