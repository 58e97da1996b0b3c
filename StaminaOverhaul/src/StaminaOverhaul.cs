using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using System.Linq;

namespace StaminaOverhaul
{
    [BepInPlugin(GUID, MODNAME, VERSION)]
    public class StaminaOverhaul : BaseUnityPlugin
    {
        // Constants.
        public const string MODNAME      = "StaminaOverhaul";
        public const string AUTHOR       = "soldelor";
        public const string GUID         = "soldelor_StaminaOverhaul";
        public const string VERSION      = "1.0.0";

        // Instance members.
        internal readonly ManualLogSource     log;
        internal readonly Harmony             harmony;
        internal readonly Assembly            assembly;
        public readonly   String              modFolder;

        public StaminaOverhaul()
        {
            this.log      = Logger;
            this.harmony  = new Harmony(GUID);
            this.assembly = Assembly.GetExecutingAssembly();
            this.modFolder = Path.GetDirectoryName(assembly.Location);
            
            this.harmony.CreateClassProcessor(typeof(Patches)).Patch();
        }
    }

    public static class Patches
    {
        /* 
         * Faster stamina recovery.
         */
        [HarmonyPatch(typeof(Player), "UpdateStats")]
        [HarmonyPrefix]
        static void Prefix(Player __instance, ref float __state)
        {
            // Keep the stamina from before the tick so the postfix can tell whether it rose.
            __state = __instance.m_stamina;
        }
        [HarmonyPatch(typeof(Player), "UpdateStats")]
        [HarmonyPostfix]
        static void Postfix(Player __instance, ref float __state)
        {
            // Adjusts only ticks where stamina rose from above zero, so recovery from empty is
            // left unchanged. The tick's regen becomes a step of sin(0.01), about 0.01, of the gap
            // to max, or the game's own regen where that is larger: 50 of 100 becomes 50.5.
            if (__state > 0 && __instance.m_stamina > __state) {
                float maxStamina       = __instance.GetMaxStamina();
                float t                = Mathf.Sin(0.01f);
                float smoothedStamina  = Mathf.Lerp(__state, maxStamina, t);
                __instance.m_stamina   = Mathf.Max(smoothedStamina, __instance.m_stamina);
            }

            if (__instance.IsEncumbered()) {
                // This writes the player's field, so the drain stays zero after the load is
                // dropped.
                __instance.m_encumberedStaminaDrain = 0f;
            }
        }

        /*
         * Reduced stamina drain for Swimming.
         */
        [HarmonyPatch(typeof(Player), "OnSwiming")]
        [HarmonyPrefix]
        static void Prefix(Player __instance, ref float dt, ref float __state)
        {
            // Recompute this tick's swim drain from the skill factor. The postfix refunds a fifth
            // of it, so a drain of 10 nets 8.
            __state = dt * Mathf.Lerp(__instance.m_swimStaminaDrainMinSkill, __instance.m_swimStaminaDrainMaxSkill, __instance.m_skills.GetSkillFactor(Skills.SkillType.Swim));
        }
        [HarmonyPatch(typeof(Player), "OnSwiming")]
        [HarmonyPostfix]
        static void Postfix(Player __instance, ref float dt, ref float __state)
        {
            __instance.AddStamina(__state / 5);
        }

        /*
         * Stop stamina drain for Sneaking if there are monsters in vicinity.
         */
        [HarmonyPatch(typeof(Player), "OnSneaking")]
        [HarmonyPrefix]
        static void Prefix(Player __instance, float dt, ref float __state)
        {
            // If there are monsters in vicinity, stop the stamina drain on Sneak for this tick.
            __state = __instance.m_sneakStaminaDrain;
            if (LootSpawner.IsMonsterInRange(Player.m_localPlayer.transform.position, 20.0f)) {
                // Range is tested around the local player, not __instance. The postfix restores
                // the field.
                __instance.m_sneakStaminaDrain = 0.0f;
            }
        }
        [HarmonyPatch(typeof(Player), "OnSneaking")]
        [HarmonyPostfix]
        static void Postfix(Player __instance, float dt, ref float __state)
        {
            __instance.m_sneakStaminaDrain = __state;
        }

        /*
         * Stop stamina drain for using the hammer or the hoe.
         */
        [HarmonyPatch(typeof(Humanoid), "EquipItem")]
        [HarmonyPrefix]
        static void Prefix(ItemDrop.ItemData item)
        {
            // Substring match on the shared name. Changing shared data affects every item of that
            // type.
            if (item.m_shared.m_name.Contains("item_hammer") || item.m_shared.m_name.Contains("item_hoe")) {
                item.m_shared.m_attack.m_attackStamina = 0.0f;
            }
        }
    }
}
