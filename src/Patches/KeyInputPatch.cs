/*
 * Polls three configurable keys every frame from a component on a GameObject that survives scene
 * loads. Each key press only writes a log line. Apply creates the object and attaches the handler,
 * and patches nothing through the Harmony instance it receives.
 */
using HarmonyLib;
using UnityEngine;

namespace InscryptionMinecraftMod.Patches
{
    /// <summary>
    /// 全局热键轮询：H 回家图 / O 返回 / Q 离开森林。
    /// 以 MonoBehaviour 形式每帧轮询，由 KeyInputPatch 挂载。
    /// </summary>
    public class KeyInputHandler : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(Plugin.HomeMapKey.Value))
            {
                LogHelper.Log("H: Enter home map");
            }

            if (Input.GetKeyDown(Plugin.ExitKey.Value))
            {
                LogHelper.Log("O: Exit");
            }

            if (Input.GetKeyDown(Plugin.ExitForestKey.Value))
            {
                LogHelper.Log("Q: Exit forest");
            }
        }
    }

    public static class KeyInputPatch
    {
        public static void Apply(Harmony harmony)
        {
            GameObject handlerGO = new GameObject("MC_KeyInputHandler");
            // DontDestroyOnLoad keeps polling alive across scene changes, and each Apply call
            // creates one more handler object.
            Object.DontDestroyOnLoad(handlerGO);
            handlerGO.AddComponent<KeyInputHandler>();

            LogHelper.Log("KeyInputPatch applied (polling mode)");
        }
    }
}
