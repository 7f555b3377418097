/*
 * Tests the module class directly. The static constructor runs its OnSubModuleLoad hook once. Each
 * test instance sends console output to its own writer. One helper invokes a protected hook by
 * reflection, and another sets candidate scenes and asks PlayerEncounter for the chosen one.
 * Assertions check both the returned scene ID and the colour-tagged messages printed along the
 * way.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using Xunit;

namespace LetMeSeeTheBattle
{
    public class ModuleTests
    {
        /// <summary>
        /// Static, so every test shares this one module and its single load hook, although xUnit
        /// creates a new class instance for each test.
        /// </summary>
        private static readonly MBSubModuleBase Module = new LetMeSeeTheBattle();
        /// <summary>
        /// A fixed "\n" keeps the expected strings the same on every platform.
        /// </summary>
        private readonly StringWriter console = new StringWriter { NewLine = "\n" };

        static ModuleTests()
        {
            Call("OnSubModuleLoad");
        }

        public ModuleTests()
        {
            // Redirecting in each instance means a test's captured output holds only that test's
            // messages.
            Console.SetOut(console);
        }

        private static void Call(string hook)
        {
            typeof(MBSubModuleBase).GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Module, null);
        }

        private static string BattleScene(params string[] sceneIds)
        {
            PlayerEncounter.Scenes = sceneIds.Select(id => new SingleplayerBattleSceneData(id, TerrainType.Steppe, null, ForestDensity.None)).ToList();
            return PlayerEncounter.GetBattleSceneForMapPosition();
        }

        [Fact]
        public void ShowsLoadedMessage()
        {
            Call("OnBeforeInitialModuleScreenSetAsRoot");
            Assert.Equal("[FF42D472] Let me see the battle loaded\n", console.ToString());
        }

        [Fact]
        public void DropsExcludedSceneAndShowsChosenOne()
        {
            Assert.Equal("battle_terrain_002", BattleScene("battle_terrain_001", "battle_terrain_002"));
            Assert.Equal("[FF42D472] Let me see the battle: scene id battle_terrain_002\n", console.ToString());
        }

        [Fact]
        public void FallsBackWhenEveryCandidateIsExcluded()
        {
            // Both candidates are excluded, so the module falls back to battle_terrain_012 and
            // prints a red warning before the usual scene message.
            Assert.Equal("battle_terrain_012", BattleScene("battle_terrain_004", "battle_terrain_g"));
            Assert.Equal("[FFFF0000] Let me see the battle: no possible matches were found. Loaded safe terrain\n"
                + "[FF42D472] Let me see the battle: scene id battle_terrain_012\n", console.ToString());
        }
    }
}
