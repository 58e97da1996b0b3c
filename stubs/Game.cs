// Stand-in for the game's own classes that the plug-ins and the example call: characters and the
// player with its stamina and carry weight, skills, items and the monster check. Its numbers are
// this stand-in's own plain choices. Patched methods are kept from being inlined away.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
    // Every character in the world, players and monsters alike.
    public static readonly List<Character> s_characters = new List<Character>();

    public Character()
    {
        s_characters.Add(this);
    }
}

public class Humanoid : Character
{
    public ItemDrop.ItemData m_equippedItem;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EquipItem(ItemDrop.ItemData item)
    {
        m_equippedItem = item;
    }
}

public class Player : Humanoid
{
    public static Player m_localPlayer;

    public Skills m_skills = new Skills();
    public float  m_stamina = 100f;
    public float  m_maxStamina = 100f;
    public float  m_staminaRegen = 5f;
    public float  m_maxCarryWeight = 300f;
    public float  m_carriedWeight;
    public float  m_encumberedStaminaDrain = 10f;
    public float  m_swimStaminaDrainMinSkill = 10f;
    public float  m_swimStaminaDrainMaxSkill = 5f;
    public float  m_sneakStaminaDrain = 5f;

    public Skills GetSkills() => m_skills;

    public float GetMaxStamina() => m_maxStamina;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetMaxCarryWeight() => m_maxCarryWeight;

    public bool IsEncumbered() => m_carriedWeight > GetMaxCarryWeight();

    // Stamina stays within 0 and the max.
    public void AddStamina(float v)
    {
        m_stamina = Math.Clamp(m_stamina + v, 0f, GetMaxStamina());
    }

    // Regenerates toward the max, or drains instead while encumbered.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateStats(float dt)
    {
        if (IsEncumbered())
        {
            AddStamina(-m_encumberedStaminaDrain * dt);
        }
        else
        {
            AddStamina(m_staminaRegen * dt);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSwiming(float dt)
    {
        AddStamina(-dt * Mathf.Lerp(m_swimStaminaDrainMinSkill, m_swimStaminaDrainMaxSkill, m_skills.GetSkillFactor(Skills.SkillType.Swim)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSneaking(float dt)
    {
        AddStamina(-dt * m_sneakStaminaDrain);
    }
}

public class Skills
{
    public enum SkillType
    {
        None, Swords, Knives, Clubs, Polearms, Spears, Blocking, Axes, Bows, FireMagic, FrostMagic,
        Unarmed, Pickaxes, WoodCutting, Jump, Sneak, Run, Swim
    }

    public class SkillDef
    {
        public SkillType m_skill;
    }

    public class Skill
    {
        public SkillDef m_info = new SkillDef();
        public float    m_level;
    }

    // The skills the player has learned.
    private readonly List<Skill> m_skillList = new List<Skill>();

    public List<Skill> GetSkillList() => m_skillList;

    // The skill's level / 100, 0 for a skill the player lacks.
    public float GetSkillFactor(SkillType skillType)
    {
        Skill skill = m_skillList.Find(x => x.m_info.m_skill == skillType);
        return skill == null ? 0f : skill.m_level / 100f;
    }
}

public class ItemDrop
{
    public class ItemData
    {
        public SharedData m_shared = new SharedData();
    }

    public class SharedData
    {
        public string m_name;
        public Attack m_attack = new Attack();
    }
}

public class Attack
{
    public float m_attackStamina = 20f;
}

public class LootSpawner
{
    // True when a character that isn't a player stands closer than range to point.
    public static bool IsMonsterInRange(Vector3 point, float range)
    {
        foreach (Character character in Character.s_characters)
        {
            if (!(character is Player) && Vector3.Distance(character.transform.position, point) < range)
            {
                return true;
            }
        }
        return false;
    }
}
