using DiskCardGame;
namespace InscryptionMinecraftMod.Sigils { public class JumpSlashBehaviour : MCSigilBehaviour { public static Ability ability; public override Ability Ability => ability; } }
