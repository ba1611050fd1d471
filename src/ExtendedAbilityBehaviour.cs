using DiskCardGame;
namespace InscryptionMinecraftMod { public abstract class ExtendedAbilityBehaviour : AbilityBehaviour { } }
