/*
 * Loads the plugin's settings from a BepInEx config file: an on/off switch, a base carry weight, a
 * per-level weight for each of seventeen skills, and a debug switch. InitConfiguration must run
 * before any getter is read, because every getter dereferences a ConfigEntry that stays null until
 * InitValues binds it. The steps run in a fixed order. Keys are bound first, which creates missing
 * ones with their defaults. Negative numbers are then reset to those defaults, the values are
 * optionally logged, and the file is saved so that the file on disk matches memory. Each weight
 * getter is paired with a SkillType getter that turns a fixed name into the game's skill enum
 * through GetSkillType.
 */
using System;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using SkillType = Skills.SkillType;

namespace Skills_Give_More_Carry_Weight
{
	/// <summary>
	/// Static, so every entry is shared process-wide. A second call to InitConfiguration would
	/// replace _configFile and every entry with fresh bindings to a new ConfigFile instance.
	/// </summary>
	public static class Configuration
	{
		/// <summary>
		/// The file that every entry below is bound to. InitConfiguration calls Save on it as its
		/// last step, which writes out any values CheckConfiguration changed.
		/// </summary>
		private static ConfigFile _configFile;
		// General config
		private static         ConfigEntry<bool> _enable;
		//// Main config
		private static         ConfigEntry<int>  _baseMaxCarryWeight;
		/// <summary>
		/// Per-level carry weight entries, one for each skill, as whole numbers. Each has a bind
		/// default in InitValues and an identical reset value in CheckConfiguration, so both places
		/// have to change together.
		/// </summary>
		private static         ConfigEntry<int>  _weightPerSkill_Swords;
		private static         ConfigEntry<int>  _weightPerSkill_Knives;
		private static         ConfigEntry<int>  _weightPerSkill_Clubs;
		private static         ConfigEntry<int>  _weightPerSkill_Polearms;
		private static         ConfigEntry<int>  _weightPerSkill_Spears;
		private static         ConfigEntry<int>  _weightPerSkill_Blocking;
		private static         ConfigEntry<int>  _weightPerSkill_Axes;
		private static         ConfigEntry<int>  _weightPerSkill_Bows;
		private static         ConfigEntry<int>  _weightPerSkill_FireMagic;
		private static         ConfigEntry<int>  _weightPerSkill_FrostMagic;
		private static         ConfigEntry<int>  _weightPerSkill_Unarmed;
		private static         ConfigEntry<int>  _weightPerSkill_Pickaxes;
		private static         ConfigEntry<int>  _weightPerSkill_WoodCutting;
		private static         ConfigEntry<int>  _weightPerSkill_Jump;
		private static         ConfigEntry<int>  _weightPerSkill_Sneak;
		private static         ConfigEntry<int>  _weightPerSkill_Run;
		private static         ConfigEntry<int>  _weightPerSkill_Swim;
		// Debug config
		private static         ConfigEntry<bool> _debug;

		// Config values getters for general use
		public static bool      Enable                        { get => _enable.Value; }
		/// <summary>
		/// Base weight before any skill bonus. It defaults to 300 and is put back to 300 if the
		/// file holds a negative number.
		/// </summary>
		public static int       baseCarryWeight               { get => _baseMaxCarryWeight.Value; }
		/// <summary>
		/// Each weight getter reads .Value on every call rather than caching it, so it returns
		/// whatever the entry currently holds.
		/// </summary>
		public static int       weightPerSkill_Swords         { get => _weightPerSkill_Swords.Value; }
		/// <summary>
		/// Each *_skill getter passes a literal name to GetSkillType on every read. The literal
		/// must match a case there exactly, including capitals, or the lookup takes the default
		/// branch.
		/// </summary>
		public static SkillType swords_skill                  { get => GetSkillType("Swords"); }
		public static int       weightPerSkill_Knives         { get => _weightPerSkill_Knives.Value; }
		public static SkillType knives_skill                  { get => GetSkillType("Knives"); }
		public static int       weightPerSkill_Clubs          { get => _weightPerSkill_Clubs.Value; }
		public static SkillType clubs_skill                   { get => GetSkillType("Clubs"); }
		public static int       weightPerSkill_Polearms       { get => _weightPerSkill_Polearms.Value; }
		public static SkillType polearms_skill                { get => GetSkillType("Polearms"); }
		public static int       weightPerSkill_Spears         { get => _weightPerSkill_Spears.Value; }
		public static SkillType spears_skill                  { get => GetSkillType("Spears"); }
		public static int       weightPerSkill_Blocking       { get => _weightPerSkill_Blocking.Value; }
		public static SkillType blocking_skill                { get => GetSkillType("Blocking"); }
		public static int       weightPerSkill_Axes           { get => _weightPerSkill_Axes.Value; }
		public static SkillType axes_skill                    { get => GetSkillType("Axes"); }
		public static int       weightPerSkill_Bows           { get => _weightPerSkill_Bows.Value; }
		public static SkillType bows_skill                    { get => GetSkillType("Bows"); }
		public static int       weightPerSkill_FireMagic      { get => _weightPerSkill_FireMagic.Value; }
        /// <summary>
        /// The fire and frost magic getters follow the same name-to-enum pattern as the weapon
        /// skills.
        /// </summary>
        public static SkillType fireMagic_skill 		      { get => GetSkillType("FireMagic"); }
		public static int       weightPerSkill_FrostMagic     { get => _weightPerSkill_FrostMagic.Value; }
        public static SkillType frostMagic_skill 	          { get => GetSkillType("FrostMagic"); }
		public static int       weightPerSkill_Unarmed        { get => _weightPerSkill_Unarmed.Value; }
		public static SkillType unarmed_skill 	              { get => GetSkillType("Unarmed"); }
		public static int       weightPerSkill_Pickaxes       { get => _weightPerSkill_Pickaxes.Value; }
        /// <summary>
        /// The tool skills Pickaxes and WoodCutting use the same pairing; note the capital C in
        /// "WoodCutting", which the switch requires.
        /// </summary>
        public static SkillType pickaxes_skill 		          { get => GetSkillType("Pickaxes"); }
		public static int       weightPerSkill_WoodCutting    { get => _weightPerSkill_WoodCutting.Value; }
        public static SkillType woodCutting_skill 	          { get => GetSkillType("WoodCutting"); }
		public static int       weightPerSkill_Jump           { get => _weightPerSkill_Jump.Value; }
		public static SkillType jump_skill                    { get => GetSkillType("Jump"); }
		public static int       weightPerSkill_Sneak          { get => _weightPerSkill_Sneak.Value; }
		public static SkillType sneak_skill                   { get => GetSkillType("Sneak"); }
		public static int       weightPerSkill_Run            { get => _weightPerSkill_Run.Value; }
		/// <summary>
		/// run_skill resolves to Run through its own case; the default branch of GetSkillType also
		/// returns Run.
		/// </summary>
		public static SkillType run_skill                     { get => GetSkillType("Run"); }
		public static int       weightPerSkill_Swim           { get => _weightPerSkill_Swim.Value; }
		public static SkillType swim_skill                    { get => GetSkillType("Swim"); }

		/// <summary>
		/// Read by the plugin's Awake after InitConfiguration. It also controls the value dump
		/// inside InitConfiguration.
		/// </summary>
		public static bool Debug
		{
			get => _debug.Value;
		}

		/// <summary>
		/// Called from the plugin's Awake. Binding must come before CheckConfiguration, which reads
		/// the bound values. Save must come last so that any reset from the check is written back
		/// to the file. Calling this before any getter is read avoids null entries.
		/// </summary>
		public static void InitConfiguration()
		{
			// Logged through the plugin's shared log source, which Awake registers before calling
			// this method.
			SkillsGiveMoreCarryWeight.Logger.LogInfo( "Trying to load configuration" );
			// Init values
			InitValues();
			// Check values for erroneous ones
			CheckConfiguration();
			// Logger debug
			if( _debug.Value )
			{
				// The dump runs after CheckConfiguration, so it shows the values the mod will use,
				// after any resets. It uses LogWarning so the lines stand out at the warning
				// level.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : enable = "                      + _enable.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Swords = "        + _weightPerSkill_Swords.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Knives = "        + _weightPerSkill_Knives.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Clubs = "         + _weightPerSkill_Clubs.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Polearms = "      + _weightPerSkill_Polearms.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Spears = "        + _weightPerSkill_Spears.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Blocking = "      + _weightPerSkill_Blocking.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Axes = "          + _weightPerSkill_Axes.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Bows = "          + _weightPerSkill_Bows.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_FireMagic = "     + _weightPerSkill_FireMagic.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_FrostMagic = "    + _weightPerSkill_FrostMagic.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Unarmed = "       + _weightPerSkill_Unarmed.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Pickaxes = "      + _weightPerSkill_Pickaxes.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_WoodCutting = "   + _weightPerSkill_WoodCutting.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Jump = "          + _weightPerSkill_Jump.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Sneak = "         + _weightPerSkill_Sneak.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Run = "           + _weightPerSkill_Run.Value.ToString() );
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : weightPerSkill_Swim = "          + _weightPerSkill_Swim.Value.ToString() );
				// The debug flag itself is logged last; it can only be true here, because this
				// block runs only when it is set.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "[DEBUG] Configuration.initConfiguration : debug = "                        + _debug.Value.ToString() );
			}
			// Save
			_configFile.Save();
			// Reached only if binding, checking and saving finished without throwing.
			SkillsGiveMoreCarryWeight.Logger.LogInfo( "Succesfully loaded configuration" );
		}

		/**
		 * Init configuration with default values
		 */
		private static void InitValues()
		{
			// The path sits in BepInEx's config folder. The second argument asks BepInEx to save
			// the file when it is constructed, so a first run creates the file on disk.
			_configFile = new ConfigFile( Path.Combine( Paths.ConfigPath, "SkillsGiveMoreCarryWeight.cfg" ), true );
			// General config
			_enable  = _configFile.Bind<bool>( section: "General", key: "enable", defaultValue: true, "Description : Enable / disable the mod" + Environment.NewLine + "Values : true; false" );
			// Bind returns the value already stored under this section and key when there is one.
			// Otherwise it takes defaultValue and adds the key. The last argument becomes the
			// description that BepInEx writes above the key in the file.
			_baseMaxCarryWeight = _configFile.Bind<int>( section: "General", key: "BaseMaxCarryWeight", defaultValue: 300, "Description : Base Maximum Carry Weight before skills modify it. Valheim's default value is 300. " + Environment.NewLine + "Values : 0 - 12147483647" );
			// All per-skill keys share the General section with the enable switch and the base
			// weight. Defaults are 0 except for Unarmed, which is 1, and Jump, Run and Swim, which
			// are 2.
			_weightPerSkill_Swords         = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Swords", defaultValue: 0, "Description : Number of max carry weight added per Sword skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Knives         = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Knives", defaultValue: 0, "Description : Number of max carry weight added per Knives skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Clubs          = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Clubs", defaultValue: 0, "Description : Number of max carry weight added per Clubs skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Polearms       = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Polearms", defaultValue: 0, "Description : Number of max carry weight added per Polearms skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Spears         = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Spears", defaultValue: 0, "Description : Number of max carry weight added per Spears skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Blocking       = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Blocking", defaultValue: 0, "Description : Number of max carry weight added per Blocking skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Axes           = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Axes", defaultValue: 0, "Description : Number of max carry weight added per Axes skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Bows           = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Bows", defaultValue: 0, "Description : Number of max carry weight added per Bows skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_FireMagic      = _configFile.Bind<int>( section: "General", key: "weightPerSkill_FireMagic", defaultValue: 0, "Description : Number of max carry weight added per FireMagic skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_FrostMagic     = _configFile.Bind<int>( section: "General", key: "weightPerSkill_FrostMagic", defaultValue: 0, "Description : Number of max carry weight added per FrostMagic skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			// Unarmed defaults to 1; CheckConfiguration resets it to that same 1.
			_weightPerSkill_Unarmed        = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Unarmed", defaultValue: 1, "Description : Number of max carry weight added per Unarmed skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Pickaxes       = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Pickaxes", defaultValue: 0, "Description : Number of max carry weight added per Pickaxes skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_WoodCutting    = _configFile.Bind<int>( section: "General", key: "weightPerSkill_WoodCutting", defaultValue: 0, "Description : Number of max carry weight added Woodcutting per skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			// Jump, Run and Swim default to 2, and CheckConfiguration resets each of them to 2.
			_weightPerSkill_Jump           = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Jump", defaultValue: 2, "Description : Number of max carry weight added per Jump skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Sneak          = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Sneak", defaultValue: 0, "Description : Number of max carry weight added per Sneak skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			_weightPerSkill_Run            = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Run", defaultValue: 2, "Description : Number of max carry weight added per Run skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			// Bound last among the skills; the order of Bind calls has no effect on lookups, which
			// go by section and key.
			_weightPerSkill_Swim           = _configFile.Bind<int>( section: "General", key: "weightPerSkill_Swim", defaultValue: 2, "Description : Number of max carry weight added per Swim skill level" + Environment.NewLine + "Values : 0 - 12147483647" );
			// Debug config
			_debug = _configFile.Bind<bool>( section: "Debug", key: "debug", defaultValue: false, "Description : Enable / disable the debug mode" + Environment.NewLine + "Values : true; false" );
		}

		/**
		 * Check values for erroneous ones
		 */
		private static void CheckConfiguration()
		{
			// Check main config
			if( _baseMaxCarryWeight.Value < 0 || _baseMaxCarryWeight.Value > int.MaxValue )
			{
				// Each block follows one pattern. A negative value is logged together with its old
				// number, then replaced by the default used in InitValues. For example,
				// BaseMaxCarryWeight = -50 in the file logs "(before -50)" and becomes 300.
				// Assigning .Value changes the in-memory entry, and InitConfiguration's later Save
				// writes it to the file.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"baseMaxCarryWeight\" was reset to default : 300 (before " + _baseMaxCarryWeight.Value + ")" );
				_baseMaxCarryWeight.Value = 300;
			}
			// Worked case: weightPerSkill_Swords = -3 is logged as "(before -3)" and becomes 0. A
			// value of 0 or more is left as it is.
			if( _weightPerSkill_Swords.Value < 0 || _weightPerSkill_Swords.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"weightPerSkill_Swords\" was reset to default : 0 (before " + _weightPerSkill_Swords.Value + ")" );
				_weightPerSkill_Swords.Value = 0;
			}
			if( _weightPerSkill_Knives.Value < 0 || _weightPerSkill_Knives.Value > int.MaxValue )
			{
				// From here on, the messages quote the field name with its leading underscore
				// rather than the key name used in the file.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Knives\" was reset to default : 0 (before " + _weightPerSkill_Knives.Value + ")" );
				_weightPerSkill_Knives.Value = 0;
			}
			if( _weightPerSkill_Clubs.Value < 0 || _weightPerSkill_Clubs.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Clubs\" was reset to default : 0 (before " + _weightPerSkill_Clubs.Value + ")" );
				_weightPerSkill_Clubs.Value = 0;
			}
			if( _weightPerSkill_Polearms.Value < 0 || _weightPerSkill_Polearms.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Polearms\" was reset to default : 0 (before " + _weightPerSkill_Polearms.Value + ")" );
				_weightPerSkill_Polearms.Value = 0;
			}
			if( _weightPerSkill_Spears.Value < 0 || _weightPerSkill_Spears.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Spears\" was reset to default : 0 (before " + _weightPerSkill_Spears.Value + ")" );
				_weightPerSkill_Spears.Value = 0;
			}
			if( _weightPerSkill_Blocking.Value < 0 || _weightPerSkill_Blocking.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Blocking\" was reset to default : 0 (before " + _weightPerSkill_Blocking.Value + ")" );
				_weightPerSkill_Blocking.Value = 0;
			}
			if( _weightPerSkill_Axes.Value < 0 || _weightPerSkill_Axes.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Axes\" was reset to default : 0 (before " + _weightPerSkill_Axes.Value + ")" );
				_weightPerSkill_Axes.Value = 0;
			}
			if( _weightPerSkill_Bows.Value < 0 || _weightPerSkill_Bows.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Bows\" was reset to default : 0 (before " + _weightPerSkill_Bows.Value + ")" );
				_weightPerSkill_Bows.Value = 0;
			}
			if( _weightPerSkill_FireMagic.Value < 0 || _weightPerSkill_FireMagic.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_FireMagic\" was reset to default : 0 (before " + _weightPerSkill_FireMagic.Value + ")" );
				_weightPerSkill_FireMagic.Value = 0;
			}
			if( _weightPerSkill_FrostMagic.Value < 0 || _weightPerSkill_FrostMagic.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_FrostMagic\" was reset to default : 0 (before " + _weightPerSkill_FrostMagic.Value + ")" );
				_weightPerSkill_FrostMagic.Value = 0;
			}
			if( _weightPerSkill_Unarmed.Value < 0 || _weightPerSkill_Unarmed.Value > int.MaxValue )
			{
				// Unarmed goes back to 1, matching its bind default rather than 0.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Unarmed\" was reset to default : 1 (before " + _weightPerSkill_Unarmed.Value + ")" );
				_weightPerSkill_Unarmed.Value = 1;
			}
			if( _weightPerSkill_Pickaxes.Value < 0 || _weightPerSkill_Pickaxes.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Pickaxes\" was reset to default : 0 (before " + _weightPerSkill_Pickaxes.Value + ")" );
				_weightPerSkill_Pickaxes.Value = 0;
			}
			if( _weightPerSkill_WoodCutting.Value < 0 || _weightPerSkill_WoodCutting.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_WoodCutting\" was reset to default : 0 (before " + _weightPerSkill_WoodCutting.Value + ")" );
				_weightPerSkill_WoodCutting.Value = 0;
			}
			if( _weightPerSkill_Jump.Value < 0 || _weightPerSkill_Jump.Value > int.MaxValue )
			{
				// Jump, Run and Swim go back to 2, matching their bind defaults.
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Jump\" was reset to default : 2 (before " + _weightPerSkill_Jump.Value + ")" );
				_weightPerSkill_Jump.Value = 2;
			}
			if( _weightPerSkill_Sneak.Value < 0 || _weightPerSkill_Sneak.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Sneak\" was reset to default : 0 (before " + _weightPerSkill_Sneak.Value + ")" );
				_weightPerSkill_Sneak.Value = 0;
			}
			if( _weightPerSkill_Run.Value < 0 || _weightPerSkill_Run.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Run\" was reset to default : 2 (before " + _weightPerSkill_Run.Value + ")" );
				_weightPerSkill_Run.Value = 2;
			}
			if( _weightPerSkill_Swim.Value < 0 || _weightPerSkill_Swim.Value > int.MaxValue )
			{
				SkillsGiveMoreCarryWeight.Logger.LogWarning( "Config \"_weightPerSkill_Swim\" was reset to default : 2 (before " + _weightPerSkill_Swim.Value + ")" );
				// Swim is the last entry checked. The enable and debug switches are booleans and
				// are not checked.
				_weightPerSkill_Swim.Value = 2;
			}
		}

		/// <summary>
		/// Maps a skill name to the game's Skills.SkillType with an exact, case-sensitive string
		/// switch. Every branch, the default included, overwrites the initial None, so this never
		/// returns None.
		/// </summary>
		private static SkillType GetSkillType( string skillName )
		{
			// Starting value only; every path through the switch below assigns st again.
			SkillType st = Skills.SkillType.None;
			// The match is case-sensitive. For example, "swim" in lower case matches no case and
			// yields Run, not Swim.
			switch( skillName )
			{
            case "Axes":
                st = Skills.SkillType.Axes;
				break;
			case "Blocking":
                st = Skills.SkillType.Blocking;
				break;
			case "Bows":
                st = Skills.SkillType.Bows;
				break;
			case "Clubs":
                st = Skills.SkillType.Clubs;
				break;
			case "FireMagic":
                st = Skills.SkillType.FireMagic;
				break;
			case "FrostMagic":
                st = Skills.SkillType.FrostMagic;
				break;
			case "Jump":
                st = Skills.SkillType.Jump;
				break;
			case "Knives":
                st = Skills.SkillType.Knives;
				break;
			case "Pickaxes":
                st = Skills.SkillType.Pickaxes;
				break;
			case "Polearms":
                st = Skills.SkillType.Polearms;
				break;
			case "Run":
                st = Skills.SkillType.Run;
				break;
			case "Sneak":
                st = Skills.SkillType.Sneak;
				break;
			case "Spears":
                st = Skills.SkillType.Spears;
				break;
			case "Swim":
                st = Skills.SkillType.Swim;
				break;
			case "Swords":
                st = Skills.SkillType.Swords;
				break;
			case "Unarmed":
                st = Skills.SkillType.Unarmed;
				break;
			case "WoodCutting":
                st = Skills.SkillType.WoodCutting;
				break;
			// Reached only for names outside the seventeen cases. Every getter in this class
			// passes one of those names, so calls from this class never reach it.
			default:
				st = Skills.SkillType.Run;
				break;
			}
			// The result is a plain enum value; nothing about it is cached between calls.
			return st;
		}
	}
}
