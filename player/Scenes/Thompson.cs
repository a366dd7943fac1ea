/*
 * Builds the Thompson's scene. GunBase gives the recoil object, whose transform parents most
 * parts, and tp, which holds the trigger. Each gun script is added to its part, and its sound
 * clips are assigned right after.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The Thompson: no safety; its counter is bulletStomp on gui_bullets.</summary>
    static void Thompson()
    {
        var master = GunBase("Tompson_recoil", out var tp).transform;
        Obj("gui_bullets", master).AddComponent<bulletStomp>();

        // Unlike the release button and the magazine, the trigger hangs under tp rather than under
        // master.
        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_tomp>();
        trigger.GunShot = Sound("GunShot"); trigger.Shells_falls = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("rel_button", master, 3, 0, "rel_part_back", "rel_part_fwd").AddComponent<reload_script_tomp>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd");
        rel.Locked = Sound("Locked"); rel.Bull_Fall = Sound("Bull_Fall");

        var clip = Part("clip_full", master, -1, -3, "clip_up", "clip_down").AddComponent<clip_script_tomp>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");
    }
}
