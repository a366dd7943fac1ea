using UnityEngine;

/// <summary>
/// Turns the view on MasterParent: each frame the rotation eases toward rotate degrees by
/// rotateFloat, which the gun scripts set to shake it and settle it.
/// </summary>
public class shakeRotate : MonoBehaviour {

	public static float rotateFloat = 0.2f;
	public static float rotate = 0f;

	void Start () {
		rotateFloat = 0.2f;
		rotate = 0f;
	}

	void Update () {
		Quaternion rotateQuat = Quaternion.AngleAxis(rotate, Vector3.forward);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotateQuat, rotateFloat);
	}
}
