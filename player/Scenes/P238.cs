/*
 * Builds the P238 scene on GunBase, whose recoil clip here is named m1911_recoil_back: a counter,
 * a trigger under the trigger parent, and reload, back-trigger, magazine and lock parts under
 * MasterParent, all with p238_ names for both objects and clips.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The P238: p238_028_* parts, a seven-round magazine, the slide, the hammer and the safety.</summary>
    static void P238()
    {
        var master = GunBase("m1911_recoil_back", out var tp).transform;
        Obj("p238_gui_bullets", master).AddComponent<p238_bullets>();

        // The trigger is the only part under the trigger parent; the others hang from
        // MasterParent.
        var trigger = Part("p238_028_trigger", tp, 0, 0, "p238_trigger_back").AddComponent<p238_trigger>();
        trigger.GUN_FIRE = Sound("GUN_FIRE"); trigger.Shells_falls = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("p238_028_reload_part", master, 3, 0, "p238_reload_part_back").AddComponent<p238_reload_script>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd");
        rel.Locked = Sound("Locked"); rel.Bullets_falls = Sound("Bullets_falls");

        Part("p238_028_back_trigger", master, 3, 1.5f, "p238_back_trigger_back").AddComponent<p238_back_trigger>().GUN_COCK = Sound("GUN_COCK");

        // The magazine part is named p238_028_clip_empty, and commands must use that name to touch
        // it.
        var clip = Part("p238_028_clip_empty", master, -1, -3, "p238_clip_up", "p238_clip_down").AddComponent<p238_clip_script>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");

        Part("p238_028_lock", master, -3, 0, "p238_locked_off").AddComponent<p238_lock_script>().Lock = Sound("Lock");
    }
}
