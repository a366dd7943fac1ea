/*
 * Builds the G36C scene: GunBase's layout plus a bullet counter, two extra smoke effects beside
 * the trigger parent's muzzle flash, and four touchable parts (trigger, reload button, magazine,
 * lock) whose scripts get their sounds here.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void G36c()
    {
        var master = GunBase("HK_G36C_recoil", out var tp).transform;
        Obj("gui_bullets", master).AddComponent<bulletSS>();
        // rel_panel sits one unit above rel_button and only holds an animation; it has no
        // collider, so the pointer cannot touch it.
        Clips(Obj("rel_panel", master, 3, 1), "rel_panel");
        Obj("Smoke", tp, -6, 1).AddComponent<ParticleSystem>();
        Obj("SmokeC", tp, -6, 1).AddComponent<ParticleSystem>();

        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_g36c>();
        trigger.GunShot = Sound("GunShot"); trigger.Shells_falls = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("rel_button", master, 3, 0, "rel_part_back").AddComponent<reload_script>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd");
        rel.Locked = Sound("Locked"); rel.Bull_Fall = Sound("Bull_Fall");

        var clip = Part("clip_full", master, -1, -3, "clip_up", "clip_down").AddComponent<clip_script>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");

        Part("lock", master, -3, 0, "locked_semi", "semi_auto", "auto_round", "round_locked").AddComponent<lock_script>().cock = Sound("cock");
    }
}
