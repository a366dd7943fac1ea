/*
 * Builds the M40 scene on GunBase: a counter, a trigger, a reload button and a magazine with their
 * sounds, plus two untouchable animated objects, rel_panel above the reload button and clip_button
 * above the magazine.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The M40: SIG 556's lock (lock_script_556 on `lock`), a bolt with its panel, a magazine with its button.</summary>
    static void M40()
    {
        var master = GunBase("M40_Smajser_recoil", out var tp).transform;
        Obj("gui_bullets", master).AddComponent<bullets_m40>();

        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_m40>();
        trigger.GunShot = Sound("GunShot"); trigger.Shells_falls = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("rel_button", master, 3, 0, "rel_part_back").AddComponent<reload_script_m40>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd");
        rel.Locked = Sound("Locked"); rel.Bull_Fall = Sound("Bull_Fall");
        Clips(Obj("rel_panel", master, 3, 1), "rel_panel");

        var clip = Part("clip_full", master, -1, -3, "clip_up", "clip_down").AddComponent<clip_script_m40>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");
        // clip_button is made with Obj, not Part, so it has no collider or AudioSource; only its
        // clip_button_down animation can be played on it.
        Clips(Obj("clip_button", master, -1, -1.5f), "clip_button_down");

        Part("lock", master, -3, 0, "locked_auto", "auto_locked").AddComponent<lock_script_556>().cock = Sound("cock");
    }
}
