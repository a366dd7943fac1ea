/*
 * Builds the XM8's scene. The recoil object from GunBase parents the counter, cocking handle,
 * magazine, its button, selector and stock. tp holds the trigger and two particle emitters. Each
 * script gets its clips right after it is added.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The XM8: xm8_027_* parts, the magazine out by its button, a four-way selector, a folding stock.</summary>
    static void Xm8()
    {
        var master = GunBase("xm8_recoil_back", out var tp).transform;
        Obj("xm8_gui_bullets", master).AddComponent<xm8_bullets>();
        Obj("Smoke", tp, -6, 1).AddComponent<ParticleSystem>();
        Obj("SmokeC", tp, -5, 1).AddComponent<ParticleSystem>();

        var trigger = Part("xm8_027_trigger", tp, 0, 0, "xm8_trigger_back").AddComponent<xm8_trigger>();
        trigger.GunShot = Sound("GunShot"); trigger.Shells_falls1 = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("xm8_027_reload_part", master, 3, 0, "xm8_reload_part_back").AddComponent<xm8_reload_script>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd"); rel.Bull_Fall = Sound("Bull_Fall");

        // The magazine itself gets only an AudioSource and its two clips through Clips; the script
        // that moves it sits on the separate button part below.
        var clipFull = Obj("xm8_027_clip_full", master, -1, -3);
        clipFull.AddComponent<AudioSource>();
        Clips(clipFull, "xm8_clip_up", "xm8_clip_down");
        var clip = Part("xm8_027_clip_button", master, -1, -1.5f, "xm8_clip_button_fwd").AddComponent<xm8_clip_button>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");

        Part("xm8_027_lock", master, -3, 0, "xm8_mode_locked_semi", "xm8_mode_semi_auto", "xm8_mode_auto_semi", "xm8_mode_semi_locked")
            .AddComponent<xm8_lock>().cock = Sound("cock");
        Part("xm8_027_gunstock", master, 5, 0, "xm8_gunstock_right").AddComponent<xm8_gunstock>().cock = Sound("cock");
    }
}
