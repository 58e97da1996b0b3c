/*
 * Raises the player's maximum carry weight once Harmony applies this postfix to the game's
 * Player.GetMaxCarryWeight. After the game computes its value, the postfix subtracts the vanilla
 * base of 300, adds the configured base, and adds a bonus for each of seventeen skills. Each bonus
 * is the skill's level rounded down, times that skill's configured weight. Nothing is stored
 * between calls: every call reads the player's skill list and the static Configuration values
 * again, so configuration changes apply on the next call.
 */
using HarmonyLib;
using UnityEngine;
using static Player;
using System;
using static Skills;
using BepInEx.Logging;
using System.Runtime;
using System.Runtime.CompilerServices;


namespace Skills_Give_More_Carry_Weight
{
    /// <summary>
    /// The class-level attribute names Player as the target type, so each method-level attribute
    /// only has to give a method name.
    /// </summary>
    [HarmonyPatch(typeof(Player))]
    public static class PatchedPlayer
    {

        /// <summary>
        /// The target is named by a string, so if the game renames GetMaxCarryWeight, Harmony
        /// cannot find it and the patch does nothing. Harmony fills __instance and __result by
        /// matching those exact parameter names, so they must keep their spelling.
        /// </summary>
        [HarmonyPatch("GetMaxCarryWeight")]
        [HarmonyPostfix]
        public static void GetMaxCarryWeight(Player __instance, ref float __result)
        {

            // the code below goes through each skill in the Configuration class that allows for more weight and associate them with a skillLevel.
            // Each skill level is rounded down to a whole number.
            // the skillLevel is then multiply by the skillPoint value of the skill to get the total extra weight.

# region "GetExtraCarryWeight"

            float swordSkillLevel = 0;
            // Find returns null when the list has no entry whose skill type equals the configured
            // one, and the level then stays 0, so that skill adds nothing. When an entry exists,
            // the same lookup runs a second time to read its level. Math.Floor works on a double,
            // so the float level is widened and the result is cast back.
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.swords_skill) != null) swordSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.swords_skill).m_level);
            // Example: a swords level of 23.7 floors to 23, and with a configured weight of 2 the
            // bonus is 46. A negative configured weight would lower the total instead of raising
            // it.
            float extraCarryWeightSword = swordSkillLevel * Configuration.weightPerSkill_Swords;

            // Flooring drops the fraction of a non-negative level, so a level of 9.99 still counts
            // as 9 until it reaches 10.
            float knifeSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.knives_skill) != null) knifeSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.knives_skill).m_level);
            float extraCarryWeightKnife = knifeSkillLevel * Configuration.weightPerSkill_Knives;

            float clubSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.clubs_skill) != null) clubSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.clubs_skill).m_level);
            float extraCarryWeightClub = clubSkillLevel * Configuration.weightPerSkill_Clubs;

            float polearmSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.polearms_skill) != null) polearmSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.polearms_skill).m_level);
            float extraCarryWeightPolearm = polearmSkillLevel * Configuration.weightPerSkill_Polearms;

            float spearSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.spears_skill) != null) spearSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.spears_skill).m_level);
            float extraCarryWeightSpear = spearSkillLevel * Configuration.weightPerSkill_Spears;


            float blockingSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.blocking_skill) != null) blockingSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.blocking_skill).m_level);
            float extraCarryWeightBlocking = blockingSkillLevel * Configuration.weightPerSkill_Blocking;

            float axeSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.axes_skill) != null) axeSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.axes_skill).m_level);
            float extraCarryWeightAxe = axeSkillLevel * Configuration.weightPerSkill_Axes;

            float bowSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.bows_skill) != null) bowSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.bows_skill).m_level);
            float extraCarryWeightBow = bowSkillLevel * Configuration.weightPerSkill_Bows;


            // Every block uses the same pattern, and only the Configuration skill field decides
            // which skill is read. If two of these fields held the same skill type, that skill's
            // level would be counted twice, once with each weight.
            float fireMagicSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.fireMagic_skill) != null) fireMagicSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.fireMagic_skill).m_level);
            float extraCarryWeightFireMagic = fireMagicSkillLevel * Configuration.weightPerSkill_FireMagic;

            float frostMagicSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.frostMagic_skill) != null) frostMagicSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.frostMagic_skill).m_level);
            float extraCarryWeightFrostMagic = frostMagicSkillLevel * Configuration.weightPerSkill_FrostMagic;


            float unarmedSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.unarmed_skill) != null) unarmedSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.unarmed_skill).m_level);
            float extraCarryWeightUnarmed = unarmedSkillLevel * Configuration.weightPerSkill_Unarmed;

            float pickaxeSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.pickaxes_skill) != null) pickaxeSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.pickaxes_skill).m_level);
            float extraCarryWeightPickaxe = pickaxeSkillLevel * Configuration.weightPerSkill_Pickaxes;

            float woodCuttingSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.woodCutting_skill) != null) woodCuttingSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.woodCutting_skill).m_level);
            float extraCarryWeightWoodCutting = woodCuttingSkillLevel * Configuration.weightPerSkill_WoodCutting;

            float jumpSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.jump_skill) != null) jumpSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.jump_skill).m_level);
            float extraCarryWeightJump = jumpSkillLevel * Configuration.weightPerSkill_Jump;


            
            float sneakSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.sneak_skill) != null) sneakSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.sneak_skill).m_level);
            float extraCarryWeightSneak = sneakSkillLevel * Configuration.weightPerSkill_Sneak;

            float runSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.run_skill) != null) runSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.run_skill).m_level);
            float extraCarryWeightRun = runSkillLevel * Configuration.weightPerSkill_Run;

            float swimSkillLevel = 0;
            if (__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.swim_skill) != null) swimSkillLevel = (float)Math.Floor(__instance.GetSkills().GetSkillList().Find(x => x.m_info.m_skill == Configuration.swim_skill).m_level);
            // This is the last of the seventeen terms that are added into extraCarryWeight, so
            // adding a skill means adding both a block here and a term to that sum.
            float extraCarryWeightSwim = swimSkillLevel * Configuration.weightPerSkill_Swim;

# endregion

            // add all the weight together, this will equal how much total extra carry weight we should have given all the skills.
            float extraCarryWeight =(extraCarryWeightSword + extraCarryWeightKnife + extraCarryWeightClub + extraCarryWeightPolearm + extraCarryWeightSpear + extraCarryWeightBlocking + extraCarryWeightAxe + extraCarryWeightBow + extraCarryWeightFireMagic + extraCarryWeightFrostMagic + extraCarryWeightUnarmed + extraCarryWeightPickaxe + extraCarryWeightWoodCutting + extraCarryWeightJump + extraCarryWeightSneak + extraCarryWeightRun + extraCarryWeightSwim);

            // Vanilla Default carry weight is 300; it is replaced by the configured base carry weight.
            // it is possible to use the flat bonus to for a base carry margin. 
            // add each skills weight carry bonus to the base carry weight for the base character.
            float carryWeight = (__result - 300 + Configuration.baseCarryWeight) + extraCarryWeight;

            // The adjusted value is computed whether or not debug output is on. The flag only
            // controls logging.
            if(Configuration.Debug)
            {
                // __result still holds the game's own value at this point because it is
                // overwritten only at the end, so this line shows the input that the 300 was
                // subtracted from.
                SkillsGiveMoreCarryWeight.Logger.LogWarning("[DEBUG] PatchedPlayer.GetMaxCarryWeight : ValheimDefaultCarryWeight = " + __result);
                SkillsGiveMoreCarryWeight.Logger.LogWarning("[DEBUG] PatchedPlayer.GetMaxCarryWeight : baseMaxCarryWeight = " + Configuration.baseCarryWeight);
                SkillsGiveMoreCarryWeight.Logger.LogWarning("[DEBUG] PatchedPlayer.GetMaxCarryWeight : additionnalCarryWeight = " + extraCarryWeight);
                SkillsGiveMoreCarryWeight.Logger.LogWarning("[DEBUG] PatchedPlayer.GetMaxCarryWeight : newMaxCarryWeight = " + carryWeight);
            }

            // Writing through the ref parameter replaces the value every caller of
            // GetMaxCarryWeight receives. Example: if the game returns 300, the configured base is
            // 250 and the skill bonuses sum to 46, the result is 300 − 300 + 250 + 46 = 296. If
            // some other effect had already raised the game's value to 450, the same settings give
            // 446, because only the fixed 300 is removed.
            __result = carryWeight;
        }
    }    
}
