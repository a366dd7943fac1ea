/*
 * Each frame sets the rotation to circle degrees about the x axis; Slerp with a t of 1 returns
 * that target outright.
 */
using UnityEngine;

public class cev : MonoBehaviour {
	
	float circle;
	float rotateFloat = 1;
	void Start ()
	{
		
	}
	
	void Update () {
		
		
		
		
		Quaternion rotateQuat = Quaternion.AngleAxis(circle, Vector3.right);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotateQuat, rotateFloat);
		
	}
}
