/*
 * Builds the Vulcan scene: the main camera, the txt_bullets_num label and bullets_vul on
 * gui_bullets.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Vulcan()
    {
        MainCamera();
        Label("txt_bullets_num", null);
        Obj("gui_bullets").AddComponent<bullets_vul>();
    }
}
