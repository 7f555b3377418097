// Plain stand-in for the game that loads the module.
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.Core;

namespace TaleWorlds.CampaignSystem
{
    public static class PlayerEncounter
    {
        public static List<SingleplayerBattleSceneData> Scenes;

        private static IEnumerable<SingleplayerBattleSceneData> GetPossibleBattleScenesForMapPosition()
        {
            return Scenes;
        }

        public static string GetBattleSceneForMapPosition()
        {
            return GetPossibleBattleScenesForMapPosition().First().SceneID;
        }
    }
}

namespace TaleWorlds.Core
{
    public enum TerrainType
    {
        Steppe,
    }

    public enum ForestDensity
    {
        None,
    }

    public class SingleplayerBattleSceneData
    {
        public string SceneID;

        /// <summary>
        /// Keeps only the ID; the game's class also stores the other arguments.
        /// </summary>
        public SingleplayerBattleSceneData(string sceneID, TerrainType terrain, List<int> mapIndices, ForestDensity forestDensity)
        {
            SceneID = sceneID;
        }
    }
}

namespace TaleWorlds.Library
{
    public struct Color
    {
        public uint Value;

        public static Color FromUint(uint value)
        {
            return new Color { Value = value };
        }
    }

    public class InformationMessage
    {
        public string Information;
        public Color Color;

        public InformationMessage(string information, Color color)
        {
            Information = information;
            Color = color;
        }
    }

    public static class InformationManager
    {
        /// <summary>
        /// Prints to the console; the game shows the message in its on-screen log instead.
        /// </summary>
        public static void DisplayMessage(InformationMessage message)
        {
            Console.WriteLine($"[{message.Color.Value:X8}] {message.Information}");
        }
    }
}

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected virtual void OnSubModuleLoad()
        {
        }

        protected virtual void OnBeforeInitialModuleScreenSetAsRoot()
        {
        }
    }
}
