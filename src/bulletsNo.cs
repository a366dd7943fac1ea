using UnityEngine;

/// <summary>
/// The grenades loaded into the M203, counted by granade_script.
/// </summary>
public class bulletsNo : MonoBehaviour {

	public static int Bullets = 0;
}
