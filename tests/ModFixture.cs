using System;
using System.IO;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace InscryptionMinecraftMod.Tests
{
    /// <summary>
    /// One load of the plug-in, as the example does it, in a game folder of its own that holds a config
    /// file, card portraits, a sigil icon and a resource. Its registrations are static, so all tests share it.
    /// </summary>
    public sealed class ModFixture
    {
        /// <summary>A 3 x 2 and a 5 x 4 PNG.</summary>
        private const string SmallPng = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAEUlEQVR4nGM4YWT0H4YZkDkAp0UNAwLmgl8AAAAASUVORK5CYII=";
        private const string LargePng = "iVBORw0KGgoAAAANSUhEUgAAAAUAAAAECAYAAABGM/VAAAAAEklEQVR4nGM4YWT0Hx0zUCYIABdjK12p7vZSAAAAAElFTkSuQmCC";
        private readonly StringWriter _log = new StringWriter();

        public ModFixture()
        {
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            Write("BepInEx/config/com.inscryption.minecraftmod.cfg", System.Text.Encoding.UTF8.GetBytes("[Keybinds]\nExit = P\n"));
            Write("BepInEx/plugins/InscryptionMinecraftMod/Cards/mc_iron_sword.png", Convert.FromBase64String(SmallPng));
            Write("BepInEx/plugins/InscryptionMinecraftMod/Cards/mc_iron_sword_pixel.png", Convert.FromBase64String(LargePng));
            Write("BepInEx/plugins/InscryptionMinecraftMod/Cards/mc_iron_axe.png", Convert.FromBase64String(SmallPng));
            Write("BepInEx/plugins/InscryptionMinecraftMod/Sigils/MC_Mining.png", Convert.FromBase64String(LargePng));
            Write("Resources/ui/frame.png", Convert.FromBase64String(SmallPng));
            Console.SetOut(_log);
            Plugin = new GameObject("BepInEx_Manager").AddComponent<MinecraftModPlugin>();
            LoadLog = TakeLog();
        }

        public MinecraftModPlugin Plugin { get; }

        public string LoadLog { get; }

        /// <summary>What was logged since the last call.</summary>
        public string TakeLog()
        {
            string text = _log.ToString();
            _log.GetStringBuilder().Clear();
            return text;
        }

        public static CardInfo Card(string name) => ScriptableObjectLoader<CardInfo>.AllData.Find(card => card.name == name);

        private static void Write(string path, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }
    }

    [CollectionDefinition("mod")]
    public class ModCollection : ICollectionFixture<ModFixture> { }
}
