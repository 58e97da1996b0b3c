/*
 * BepInEx plugin for valheim.exe. On Awake it registers its log source and loads the
 * configuration. It applies every Harmony patch in the assembly only when the enable setting is
 * true.
 */
using BepInEx;
using BepInEx.Logging;

using HarmonyLib;

namespace Skills_Give_More_Carry_Weight
{
	[BepInPlugin( _pluginGuid, _pluginName, _pluginVersion )]
	[BepInProcess("valheim.exe")]
	public class SkillsGiveMoreCarryWeight: BaseUnityPlugin
	{
		public static ManualLogSource Logger = new ManualLogSource( _pluginName );

		const string _pluginGuid = "com.velsatra.Skills_Give_More_Carry_Weight";
		const string _pluginName = "Skills Give More Carry Weight";
		const string _pluginVersion = "1.0.1";

		public void Awake()
		{
			// Registered first, because InitConfiguration logs through this source.
			BepInEx.Logging.Logger.Sources.Add( Logger );
			Configuration.InitConfiguration();

			if( Configuration.Enable ) new Harmony( _pluginGuid ).PatchAll();
			else if( !Configuration.Enable && Configuration.Debug ) Logger.LogWarning( "[DEBUG] Mod disable, patch skipped." );

			Logger.LogInfo( "Succesfully loaded " + _pluginName + " " + _pluginVersion );
		}
	}
}
