/*
 * Builds the M203 scene: an M_203 body under MasterParent with a tagged cev collider and a hidden
 * ShellPart sprite, a granade prefab passed to the trigger script, and two touchable parts on the
 * body, the tube (m203_reload) and the stock (Drska_Levo).
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void M203()
    {
        var master = GunBase("M_203_recoil", out var tp).transform;
        Obj("MasterParent_drag", master);
        var gun = Obj("M_203", master).transform;
        var cev = Obj("cev", gun, -3, 0);
        cev.tag = "cev";
        cev.AddComponent<BoxCollider>();
        Obj("ShellPart", gun, -2, 0).AddComponent<SpriteRenderer>().enabled = false;

        // The granade prefab carries three clips at the default 0.5 s and its own Grenade_In and
        // Locked sounds.
        var granade = Engine.Prefab(Obj("granade"));
        granade.AddComponent<SpriteRenderer>();
        granade.AddComponent<BoxCollider>();
        granade.AddComponent<AudioSource>();
        Clips(granade, "GranUlazi", "GranUlazi2", "GranSpawn");
        var gs = granade.AddComponent<granade_script>();
        gs.Grenade_In = Sound("Grenade_In"); gs.Locked = Sound("Locked");

        // The trigger gets the very object that Engine.Prefab returned above.
        var trigger = Part("trigger", tp, 0, 0, "trigger_back").AddComponent<trigger_script_m203>();
        trigger.granade = granade;
        trigger.Shells_falls = Sound("Shells_falls"); trigger.Grenade_Launch = Sound("Grenade_Launch");
        trigger.Grenade_Explode = Sound("Grenade_Explode"); trigger.Locked = Sound("Locked");

        var tube = Part("m203_reload", gun, 0, 1.5f, "m203_open").AddComponent<m203_reload>();
        tube.Tube_Open = Sound("Tube_Open"); tube.Tube_Close = Sound("Tube_Close");

        var stock = Part("Drska_Levo", gun, 6, 0, "Gunstock").AddComponent<gunstock>();
        stock.m203 = true; stock.cock = Sound("cock"); stock.Locked = Sound("Locked");
    }
}
