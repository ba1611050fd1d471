/*
 * Loads sigil icon textures from PNG files named after the sigil id, for SigilManager to pass into
 * ability registration. Results are cached without regard to case, including null. A missing or
 * undecodable file is therefore read and reported once per id, not on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using UnityEngine;

namespace InscryptionMinecraftMod.Sigils
{
    /// <summary>
    /// 印记图标：按印记 ID 从 BepInEx/plugins/InscryptionMinecraftMod/Sigils/ 读取
    /// {id}.png（如 MC_Mining.png）。
    /// 找不到文件时记警告并返回 null。
    /// </summary>
    internal static class SigilIcon
    {
        private const string ArtFolder = "InscryptionMinecraftMod";
        private const string ArtSubFolder = "Sigils";

        private static readonly Dictionary<string, Texture2D> _cache = new Dictionary<string, Texture2D>(StringComparer.OrdinalIgnoreCase);

        public static Texture2D Get(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            if (_cache.TryGetValue(id, out Texture2D cached)) return cached;

            Texture2D texture = null;
            try
            {
                string path = Path.Combine(Paths.PluginPath, ArtFolder, ArtSubFolder, id + ".png");
                if (File.Exists(path))
                {
                    // The 2×2 size is only a starting value, since LoadImage resizes the texture
                    // to the PNG's real dimensions.
                    texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                    if (!ImageConversion.LoadImage(texture, File.ReadAllBytes(path)))
                    {
                        // A texture that fails to decode is destroyed before null is cached, so no
                        // empty texture is kept.
                        UnityEngine.Object.Destroy(texture);
                        texture = null;
                    }
                    else
                    {
                        // Point filtering keeps pixel-art edges sharp when the icon is scaled.
                        texture.filterMode = FilterMode.Point;
                        texture.name = id;
                    }
                }
                else
                {
                    LogHelper.LogWarning($"No sigil icon for '{id}' (expected {path})");
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError($"Sigil icon load failed for '{id}': {e.Message}");
            }

            _cache[id] = texture;
            return texture;
        }
    }
}
