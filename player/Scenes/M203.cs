using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void M203() { MainCamera(); }
}
