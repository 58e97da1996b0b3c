/*
 * Tests that load both plug-ins as the host does, each run with its own temporary config folder,
 * and then drive the game's Player and check the results. The constructor points Paths.ConfigPath
 * at a new folder and empties the static character list, and Dispose deletes the folder. Load
 * removes both plug-ins' Harmony patches before creating the plug-ins again, so patches from
 * earlier loads do not stack.
 */
using System;
using System.IO;
using BepInEx;
using HarmonyLib;
using Skills_Give_More_Carry_Weight;
using UnityEngine;
using Xunit;

// Harmony patches are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests : IDisposable
{
    private readonly string _configFile;

    public PluginTests()
    {
        // Paths.ConfigPath is static, so each test gets its own GUID folder and never reads a file
        // written by another test.
        Paths.ConfigPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        _configFile = Path.Combine(Paths.ConfigPath, "SkillsGiveMoreCarryWeight.cfg");
        // The list is static, so a monster left over from another test would change the sneak
        // results.
        Character.s_characters.Clear();
    }

    public void Dispose()
    {
        if (Directory.Exists(Paths.ConfigPath)) Directory.Delete(Paths.ConfigPath, true);
    }

    private static void Unpatch()
    {
        // UnpatchAll with an owner id removes only the patches made under that id.
        new Harmony("com.velsatra.Skills_Give_More_Carry_Weight").UnpatchAll("com.velsatra.Skills_Give_More_Carry_Weight");
        new Harmony(StaminaOverhaul.StaminaOverhaul.GUID).UnpatchAll(StaminaOverhaul.StaminaOverhaul.GUID);
    }

    // Loads both plug-ins as the host does, on the settings file given (none: the plug-in writes it),
    // and returns the local player with the given skill levels.
    private Player Load(string config = null, params (Skills.SkillType, float)[] skills)
    {
        if (config != null)
        {
            Directory.CreateDirectory(Paths.ConfigPath);
            File.WriteAllText(_configFile, config);
        }
        Unpatch();
        new SkillsGiveMoreCarryWeight().Awake();
        new StaminaOverhaul.StaminaOverhaul();
        Player player = new Player();
        Player.m_localPlayer = player;
        foreach ((Skills.SkillType skillType, float level) in skills)
        {
            Skills.Skill skill = new Skills.Skill { m_level = level };
            skill.m_info.m_skill = skillType;
            player.GetSkills().GetSkillList().Add(skill);
        }
        return player;
    }

    [Fact]
    public void LoadWritesDefaultSettingsAndUsesAnEditedValueOnTheNextLoad()
    {
        Load();
        string written = File.ReadAllText(_configFile);
        Assert.Contains("BaseMaxCarryWeight = 300", written);
        Assert.Contains("weightPerSkill_Run = 2", written);

        File.WriteAllText(_configFile, written.Replace("weightPerSkill_Run = 2", "weightPerSkill_Run = 5"));
        // Run level 10 × weight 5 + base 300 = 350.
        Player player = Load(null, (Skills.SkillType.Run, 10f));
        Assert.Equal(350f, player.GetMaxCarryWeight());
    }

    [Fact]
    public void MaxCarryWeightAddsFlooredLevelsTimesWeightsOnTheBaseAndKeepsTheGamesExtra()
    {
        // Run and Jump weigh 2 by default; Swim and Unarmed weigh too, but the player lacks them.
        Player player = Load("[General]\nBaseMaxCarryWeight = 250\n", (Skills.SkillType.Run, 12.9f), (Skills.SkillType.Jump, 8.5f));
        player.m_maxCarryWeight = 450f;
        // Floored levels: Run 12 × 2 = 24 and Jump 8 × 2 = 16, giving 250 + 40 = 290, plus the
        // game's own 450 − 300 = 150, which makes 440.
        Assert.Equal(440f, player.GetMaxCarryWeight());
    }

    [Fact]
    public void NegativeSettingsAreResetToTheirDefaultsLoggedAndSaved()
    {
        // The plug-in's log lines go to the console, so output is captured here and restored in
        // finally even if Load throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Player player;
        try
        {
            player = Load("[General]\nBaseMaxCarryWeight = -5\nweightPerSkill_Run = -1\n", (Skills.SkillType.Run, 10f));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("\"baseMaxCarryWeight\" was reset to default : 300 (before -5)", log.ToString());
        Assert.Contains("\"_weightPerSkill_Run\" was reset to default : 2 (before -1)", log.ToString());
        string saved = File.ReadAllText(_configFile);
        Assert.Contains("BaseMaxCarryWeight = 300", saved);
        Assert.Contains("weightPerSkill_Run = 2", saved);
        // The base and weight are reset to 300 and 2, so 300 + 10 × 2 = 320.
        Assert.Equal(320f, player.GetMaxCarryWeight());
    }

    [Fact]
    public void DisabledPluginLeavesTheMaxCarryWeightUnpatched()
    {
        Player player = Load("[General]\nenable = false\n", (Skills.SkillType.Run, 10f));
        Assert.Equal(300f, player.GetMaxCarryWeight());
    }

    [Fact]
    public void RestMovesStaminaAStepTowardMaxAndEndsTheEncumberedDrain()
    {
        // A frame's tick: the game's own regen would be 0.1.
        Player player = Load();
        player.m_stamina = 50f;
        player.UpdateStats(0.02f);
        // About 50.5, checked to 3 decimals.
        Assert.Equal(50f + 50f * (float)Math.Sin(0.01), player.m_stamina, 3);

        // Near max the game's regen is the larger step, and it reaches max.
        player.m_stamina = 99.95f;
        player.UpdateStats(0.02f);
        // The game's step of 5 × 0.02 = 0.1 takes 99.95 past 100, and AddStamina clamps it to 100.
        Assert.Equal(100f, player.m_stamina);

        // This is not the local player: carrying 1000 against the max of 300 makes it encumbered,
        // and the patched method still applies to it.
        Player encumbered = new Player { m_carriedWeight = 1000f };
        encumbered.UpdateStats(1f);
        Assert.Equal(0f, encumbered.m_encumberedStaminaDrain);
    }

    [Fact]
    public void RestFromEmptyStaminaIsLeftAsTheGameMadeIt()
    {
        Player player = Load();
        player.m_stamina = 0f;
        player.UpdateStats(1f);
        // From 0 the expected result is the game's own regen of 5 × 1.
        Assert.Equal(player.m_staminaRegen, player.m_stamina);
    }

    [Fact]
    public void SwimGivesBackAFifthOfTheTicksDrain()
    {
        Player player = Load(null, (Skills.SkillType.Swim, 50f));
        player.m_stamina = 50f;
        player.OnSwiming(1f);
        float drain = Mathf.Lerp(player.m_swimStaminaDrainMinSkill, player.m_swimStaminaDrainMaxSkill, 0.5f);
        // Swim 50 gives a factor of 0.5, so Lerp(10, 5, 0.5) = 7.5, and four fifths of that is 6,
        // leaving 44.
        Assert.Equal(50f - drain * 4 / 5, player.m_stamina, 3);
    }

    [Fact]
    public void SneakDrainStopsOnlyWithAMonsterWithin20OfTheLocalPlayer()
    {
        Player player = Load();
        // At 30 the monster is beyond 20, so the drain stays 5 and stamina falls to 95.
        new Character().transform.position = new Vector3(30f, 0f, 0f);
        player.OnSneaking(1f);
        Assert.Equal(5f, player.m_sneakStaminaDrain);
        Assert.Equal(95f, player.m_stamina);

        new Character().transform.position = new Vector3(10f, 0f, 0f);
        // At 10 the monster is within 20, so stamina stays at 95.
        player.OnSneaking(1f);
        Assert.Equal(95f, player.m_stamina);

        // Once the monster is gone, sneaking drains again.
        Character.s_characters.RemoveAt(Character.s_characters.Count - 1);
        player.OnSneaking(1f);
        Assert.Equal(5f, player.m_sneakStaminaDrain);
        Assert.Equal(90f, player.m_stamina);
    }

    [Fact]
    public void EquippingAHammerOrHoeRemovesItsAttackStaminaOnly()
    {
        Player player = Load();
        foreach (string name in new[] { "$item_hammer", "$item_hoe", "$item_sword" })
        {
            ItemDrop.ItemData item = new ItemDrop.ItemData();
            item.m_shared.m_name = name;
            player.EquipItem(item);
            // The sword keeps the default attack stamina of 20.
            Assert.Equal(name == "$item_sword" ? 20f : 0f, item.m_shared.m_attack.m_attackStamina);
        }
    }
}
