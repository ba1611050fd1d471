/*
 * Loads card portraits from PNG files in the plugin's Cards folder and attaches them to a
 * CardInfo. Apply asks Load for the plain image and then for the "_pixel" variant. Load builds the
 * file name through FileName, decodes the PNG into a point-filtered texture and wraps it in a
 * centred sprite. It caches the result, including null, so each name and suffix pair is read from
 * disk at most once per session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using DiskCardGame;
using UnityEngine;

namespace InscryptionMinecraftMod.Cards
{
    /// <summary>
    /// 卡面美术：运行时从 BepInEx/plugins/InscryptionMinecraftMod/Cards/ 读取
    /// {name}.png（如 wood_sword.png），设为 portraitTex；
    /// pixelPortrait 优先用 {name}_pixel.png，没有时用同一张图。
    /// </summary>
    internal static class CardArt
    {
        private const string ArtFolder = "InscryptionMinecraftMod";
        private const string ArtSubFolder = "Cards";

        /// <summary>
        /// The key is the card name plus the suffix, compared without case, so "Wood_Sword" and
        /// "wood_sword" share one entry. A null value marks a file that was already found missing
        /// or unreadable.
        /// </summary>
        private static readonly Dictionary<string, Sprite> _cache = new Dictionary<string, Sprite>(StringComparer.OrdinalIgnoreCase);

        private static string ArtDirectory => Path.Combine(Paths.PluginPath, ArtFolder, ArtSubFolder);

        public static void Apply(CardInfo info)
        {
            if (info == null) return;

            Sprite art = Load(info.name, string.Empty);
            // Without a main portrait, the card keeps whatever portraitTex and pixelPortrait it
            // already had, and the pixel lookup is skipped.
            if (art == null)
            {
                LogHelper.LogWarning($"No portrait for '{info.name}' (expected {FileName(info.name, string.Empty)})");
                return;
            }

            info.portraitTex = art;

            // 可选的像素美术（{name}_pixel.png）；没有这份时回落到与 portraitTex 同图
            Sprite pixelArt = Load(info.name, "_pixel");
            info.pixelPortrait = pixelArt ?? art;
        }

        /// <summary>
        /// For example, the name "Iron_Axe" with suffix "_pixel" gives "iron_axe_pixel.png", and a
        /// null name gives just the suffix plus ".png".
        /// </summary>
        private static string FileName(string cardName, string suffix)
        {
            // 文件名全小写
            return (cardName ?? string.Empty).ToLowerInvariant() + suffix + ".png";
        }

        private static Sprite Load(string cardName, string suffix)
        {
            if (string.IsNullOrEmpty(cardName)) return null;

            string key = cardName + suffix;
            if (_cache.TryGetValue(key, out Sprite cached)) return cached;

            Sprite sprite = null;
            try
            {
                string path = Path.Combine(ArtDirectory, FileName(cardName, suffix));
                if (File.Exists(path))
                {
                    Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                    if (ImageConversion.LoadImage(texture, File.ReadAllBytes(path)))
                    {
                        texture.filterMode = FilterMode.Point; // 像素风格
                        texture.name = key;
                        sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        sprite.name = key;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError($"Portrait load failed for '{key}': {e.Message}");
            }

            _cache[key] = sprite;
            return sprite;
        }
    }
}
