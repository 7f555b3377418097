// Does the game's part: loads the module and asks it for scenes.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

// Reads SubModule.xml beside the executable, loads the DLL it names, creates the module class it
// names and runs the module's two protected startup hooks in order. Then, for each command-line
// argument, it sets that argument's scene IDs as the encounter's candidates and asks for a battle
// scene, discarding the returned ID.
var subModule = XElement.Load(AppContext.BaseDirectory + "SubModule.xml").Descendants("SubModule").First();
var dll = Assembly.LoadFrom(AppContext.BaseDirectory + subModule.Element("DLLName").Attribute("value").Value);
var module = dll.CreateInstance(subModule.Element("SubModuleClassType").Attribute("value").Value);
foreach (var hook in new[] { "OnSubModuleLoad", "OnBeforeInitialModuleScreenSetAsRoot" })
{
    // The hooks are protected, hence NonPublic; looking them up on the base type still runs the
    // module's overrides through virtual dispatch.
    typeof(MBSubModuleBase).GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(module, null);
}
foreach (var sceneIds in args)
{
    // An argument "a,b" gives two candidates, a then b, all with the same fixed terrain and
    // density.
    PlayerEncounter.Scenes = sceneIds.Split(',').Select(id => new SingleplayerBattleSceneData(id, TerrainType.Steppe, null, ForestDensity.None)).ToList();
    PlayerEncounter.GetBattleSceneForMapPosition();
}
