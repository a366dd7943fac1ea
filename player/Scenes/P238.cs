using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void P238() { MainCamera(); }
}
