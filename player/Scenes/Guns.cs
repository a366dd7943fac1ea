using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// What every gun scene holds: the main camera, MasterParent (shakeRotate, main_init and the
    /// recoil clip), the counter txt_bullets_num, the round and shell effects (Meci, Metak11, Caure,
    /// Caura11) and the trigger's parent with eff_pucaj and SmokeF. The gun's own parts go under
    /// MasterParent.
    /// </summary>
    static GameObject GunBase(string recoilClip, out Transform triggerParent)
    {
        MainCamera();
        var master = Obj("MasterParent");
        master.AddComponent<shakeRotate>();
        master.AddComponent<main_init>();
        Clips(master, recoilClip);
        Label("txt_bullets_num", null);
        Obj("Meci", master.transform, 2.5f, 1.5f).AddComponent<ParticleSystem>();
        Obj("Metak11", master.transform, 2f, 1.5f).AddComponent<SpriteRenderer>();
        Obj("Caure", master.transform, 2.5f, 2.5f).AddComponent<ParticleSystem>();
        Obj("Caura11", master.transform, 2f, 2.5f).AddComponent<SpriteRenderer>();
        triggerParent = Obj("trigger_parent", master.transform, 0, -2).transform;
        Obj("eff_pucaj", triggerParent, -6, 1).AddComponent<ParticleSystem>();
        Obj("SmokeF", triggerParent, -6, 1).AddComponent<ParticleSystem>();
        return master;
    }

    /// <summary>A touchable part under parent, with its clips and an AudioSource.</summary>
    static GameObject Part(string name, Transform parent, float x, float y, params string[] clips)
    {
        var go = Touch(Obj(name, parent, x, y));
        go.AddComponent<AudioSource>();
        if (clips.Length > 0) Clips(go, clips);
        return go;
    }

    static void Sig556()
    {
        var master = GunBase("Sig_556_recoil", out var tp).transform;
        Obj("gui_bullets", master).AddComponent<bullets_s556>();

        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_556>();
        trigger.GunShot = Sound("GunShot"); trigger.Shells_falls = Sound("Shells_falls"); trigger.Locked = Sound("Locked");

        var rel = Part("rel_button", master, 3, 0, "rel_part_back").AddComponent<reload_script_556>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd");
        rel.Locked = Sound("Locked"); rel.Bull_Fall = Sound("Bull_Fall");

        var clip = Part("clip_full", master, -1, -3, "clip_up", "clip_down").AddComponent<clip_script_556>();
        clip.clip_in = Sound("clip_in"); clip.clip_out = Sound("clip_out");

        Part("lock", master, -3, 0, "locked_auto", "auto_locked").AddComponent<lock_script_556>().cock = Sound("cock");
    }
}
