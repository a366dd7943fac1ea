/*
 * Builds the P226 scene from GunBase with a counter and three touchable parts (the lock, the back
 * trigger and the reload part), each given its clip and sounds; no trigger part is added, since
 * the trigger parent is discarded.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void P226()
    {
        var master = GunBase("P226_recoil", out _).transform;
        Obj("p226_gui_bullets", master).AddComponent<p226_bullets>();

        Part("p226_lock", master, -3, 0, "p226_locked_on").AddComponent<p226_lock_script>().Lock = Sound("Lock");
        Part("p226_back_trigger", master, 3, 1, "p226_back_trigger_back").AddComponent<p226_back_trigger>().GUN_COCK = Sound("GUN_COCK");

        var rel = Part("p226_reload_part", master, 1, 1, "p226_reload_part_back").AddComponent<p226_reload_script>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd"); rel.Bullets_falls = Sound("Bullets_falls");
    }
}
