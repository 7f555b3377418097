/*
 * Harmony postfixes on PlayerEncounter drop a fixed set of scene IDs from the battle-scene
 * candidates for a map position, and announce the chosen scene ID in-game. If filtering leaves no
 * candidates, one fallback scene is substituted. The submodule applies both patches when it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.MountAndBlade;



namespace LetMeSeeTheBattle
{
    [HarmonyPatch(typeof(PlayerEncounter), "GetPossibleBattleScenesForMapPosition")]
    public class GetPossibleBattleScenesForMapPositionPatch
    {
        private static void Postfix(ref IEnumerable<SingleplayerBattleSceneData> __result)
        {
            string[] excluded_scenes = new string[]
            {
                "battle_terrain_001",
                "battle_terrain_004",
                "battle_terrain_008",
                "battle_terrain_027",
                "battle_terrain_028",
                "battle_terrain_030",
                "battle_terrain_031",
                "battle_terrain_034",
                "battle_terrain_035",
                "battle_terrain_g",
                "battle_terrain_h",
                "battle_terrain_k",
                "battle_terrain_p",
                "battle_terrain_s",
                "battle_terrain_v",
            };

            // A scene is kept only if its ID differs from every entry, by exact case-sensitive
            // comparison. The query is lazy, so Count() enumerates __result once and the caller
            // enumerates it again.
            var kept_scenes = __result.Where(scene => excluded_scenes.All(excl_scene => excl_scene != scene.SceneID));
            // Covers both an empty input and one where every candidate is excluded, so callers
            // never get an empty sequence.
            if (kept_scenes.Count() == 0)
            {
                SingleplayerBattleSceneData scene = new SingleplayerBattleSceneData("battle_terrain_012", TerrainType.Steppe, null , ForestDensity.None);
                InformationManager.DisplayMessage(new InformationMessage("Let me see the battle: no possible matches were found. Loaded safe terrain", Color.FromUint(0xFFFF0000)));
                __result = new SingleplayerBattleSceneData[] { scene };
                return;
            }
            // The deferred query is assigned, so the filter runs against the original sequence
            // whenever the caller enumerates it.
            __result = kept_scenes;
        }

    }

    [HarmonyPatch(typeof(PlayerEncounter), "GetBattleSceneForMapPosition")]
    public class GetBattleSceneForMapPositionPatch
    {
        private static void Postfix(ref string __result)
        {
            // As a postfix this runs after the original, so __result is the scene ID actually
            // returned.
            InformationManager.DisplayMessage(new InformationMessage("Let me see the battle: scene id " + __result, Color.FromUint(0xFF42D472)));
        }
        
    }

    public class LetMeSeeTheBattle : MBSubModuleBase
    {
        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();
            try
            {
                // PatchAll applies every [HarmonyPatch] class in this assembly, here both postfix
                // classes.
                new Harmony("modauthor.letmeseethebattle").PatchAll();
            }
            catch(Exception e)
            {
                // A patching failure is only logged, so the module keeps loading with the game's
                // behaviour unpatched.
                FileLog.Log("Let me see the battle patching error " + e.Message);
            }
        }

        protected override void OnBeforeInitialModuleScreenSetAsRoot()
        {
            InformationManager.DisplayMessage(new InformationMessage("Let me see the battle loaded", Color.FromUint(0xFF42D472)));
        }
    }
}
