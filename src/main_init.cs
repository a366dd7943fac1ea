using UnityEngine;

/// <summary>
/// Shared state of the gun simulator. Unlimited ammo is a paid extra that nothing in the game
/// sets.
/// </summary>
public class main_init : MonoBehaviour {

	public static bool _unlimitAmmo = false;

	/// <summary>
	/// The interstitial ad, shown every two magazines.
	/// </summary>
	public static void SarzerReklama()
	{
		if (!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("reklama_Home", "");
				}
			}
		}
	}
}
