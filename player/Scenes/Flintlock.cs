/*
 * Builds the flintlock scene on the layout every gun shares: a Flintlock body under MasterParent
 * holding a tagged cev collider, and a bullet prefab that is handed to the trigger script together
 * with the body.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Flintlock()
    {
        var master = GunBase("Flintlock_recoil", out var tp).transform;
        Obj("eff_pucaj_2", tp, -6, 1).AddComponent<ParticleSystem>();
        Obj("MasterParent_drag", master);
        var gun = Obj("Flintlock", master).transform;
        var cev = Obj("cev", gun, -5, 0);
        cev.tag = "cev";
        cev.AddComponent<BoxCollider>();

        // The bullet is a prefab with its own collider and sound; its bullet_in clip lasts 0.4 s,
        // where clips given no length get 0.5 s.
        var ball = Engine.Prefab(Obj("bullet"));
        ball.AddComponent<BoxCollider>();
        ball.AddComponent<AudioSource>();
        Clips(ball, "bullet_in:0.4");
        ball.AddComponent<bullet_in_f>().Ball_In = Sound("Ball_In");

        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_f>();
        trigger.Flintlock = gun; trigger.bullet_f = ball;
        trigger.GUN_FIRE = Sound("GUN_FIRE"); trigger.Locked = Sound("Locked");

        Part("backtrigger", gun, -1, 1.5f, "backtrigger_back").AddComponent<backtrigger_f>().GUN_COCK = Sound("GUN_COCK");

        var rod = Part("rod", gun, -4, -3.5f, "rod_in:0.6").AddComponent<rod_f>();
        rod.Rod = Sound("Rod"); rod.Locked = Sound("Locked");
    }
}
