/*
 * Builds the Kriss scene from GunBase with only a counter, a reload button and a two-clip lock;
 * the trigger parent is discarded, so it holds only GunBase's muzzle effects and no touchable
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Kriss()
    {
        var master = GunBase("Kriss_recoil", out _).transform;
        Obj("gui_bullets", master).AddComponent<bullets_kriss>();

        var rel = Part("rel_button", master, 3, 0, "rel_part_back").AddComponent<reload_script_kriss>();
        rel.Gun_Reload_Back = Sound("Gun_Reload_Back"); rel.Gun_Reload_Fwd = Sound("Gun_Reload_Fwd"); rel.Bull_Fall = Sound("Bull_Fall");

        Part("lock", master, -3, 0, "locked_semi", "semi_locked").AddComponent<lock_script_kriss>().cock = Sound("cock");
    }
}
