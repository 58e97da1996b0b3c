// Does the host's part for the two plug-ins: loads them as BepInEx would, builds the local player
// from the command line (Name=value) and plays the game's calls on it, a line each.
using System;
using System.Globalization;
using Skills_Give_More_Carry_Weight;
using UnityEngine;

public static class Program
{
    // A tick of one frame at 50 frames a second.
    const float dt = 0.02f;

    public static int Main(string[] args)
    {
        // BepInEx creates each plug-in; the config folder is BepInEx/config under the current folder.
        new SkillsGiveMoreCarryWeight().Awake();
        new StaminaOverhaul.StaminaOverhaul();

        Player player = new Player();
        // Code that reads Player.m_localPlayer finds this player, so it must be set before any
        // game call below.
        Player.m_localPlayer = player;
        ItemDrop.ItemData item = null;
        foreach (string arg in args)
        {
            // A count of 2 splits only at the first '=': "equip=a=b" keeps "a=b" as the text, and
            // an argument without '=' gets "", which fails the number parse below unless it is
            // equip.
            string[] pair = arg.Split('=', 2);
            string name = pair[0];
            string text = pair.Length == 2 ? pair[1] : "";
            // Equip is checked before the number parse because its value is a name, and the last
            // equip given is the one used.
            if (name == "equip")
            {
                item = new ItemDrop.ItemData();
                item.m_shared.m_name = text;
                continue;
            }
            // InvariantCulture reads "20.7" the same in every locale.
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                return Usage(arg);
            }
            // Enum.TryParse also accepts digits such as "16", so the int check turns those away
            // and only skill names count; the names are case-sensitive.
            if (Enum.TryParse(name, out Skills.SkillType skillType) && !int.TryParse(name, out _))
            {
                // A repeated skill name adds a second entry, and GetSkillFactor's Find returns the
                // first one.
                Skills.Skill skill = new Skills.Skill { m_level = value };
                skill.m_info.m_skill = skillType;
                player.GetSkills().GetSkillList().Add(skill);
            }
            else if (name == "stamina") player.m_stamina = value;
            else if (name == "carried") player.m_carriedWeight = value;
            else if (name == "monster") new Character().transform.position = new Vector3(value, 0f, 0f);
            else return Usage(arg);
        }
        // Kept so that the swim and sneak ticks each start from the stamina given, not from what
        // the rest ticks left.
        float stamina = player.m_stamina;

        Console.WriteLine("Max carry weight: " + F(player.GetMaxCarryWeight()) + " (carried " + F(player.m_carriedWeight) + ")");

        string rest = "Rest:";
        for (int tick = 1; tick <= 2; tick++)
        {
            float before = player.m_stamina;
            player.UpdateStats(dt);
            rest += " tick " + tick + " stamina " + F(before) + " -> " + F(player.m_stamina) + ";";
        }
        // Tests expect the plug-in to set this drain to 0 once a tick has run.
        Console.WriteLine(rest + " encumbered drain after: " + F(player.m_encumberedStaminaDrain));

        player.m_stamina = stamina;
        player.OnSwiming(dt);
        Console.WriteLine("Swim tick: stamina " + F(stamina) + " -> " + F(player.m_stamina));

        player.m_stamina = stamina;
        player.OnSneaking(dt);
        Console.WriteLine("Sneak tick: stamina " + F(stamina) + " -> " + F(player.m_stamina) + "; sneak drain after: " + F(player.m_sneakStaminaDrain));

        if (item != null)
        {
            // Read before equipping because the equip call changes this value on the item itself,
            // for example to 0 for a hammer.
            float attackStamina = item.m_shared.m_attack.m_attackStamina;
            player.EquipItem(item);
            Console.WriteLine("Equip " + item.m_shared.m_name + ": attack stamina " + F(attackStamina) + " -> " + F(item.m_shared.m_attack.m_attackStamina));
        }
        return 0;
    }

    /// <summary>
    /// Up to three decimals with trailing zeros dropped: 0.1f prints "0.1", 100f prints "100".
    /// </summary>
    static string F(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);

    static int Usage(string arg)
    {
        Console.Error.WriteLine("Unknown argument '" + arg + "'. Each is Name=value: a skill (e.g. Run=20.7), stamina=, carried=, monster= (a distance) or equip= (an item name).");
        // Exit code 2 marks a bad argument; Main returns 0 on success.
        return 2;
    }
}
