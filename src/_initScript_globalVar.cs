using UnityEngine;

public class _initScript_globalVar : MonoBehaviour {

	/// <summary>
	/// The shot's global effect: the phone vibrates while "vibrationOn" is 0, the default.
	/// </summary>
	public static void a_PucajnEfekti()
	{
		if (!Application.isEditor && PlayerPrefs.GetInt("vibrationOn") == 0)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("Vibrate", "");
				}
			}
		}
	}
}
