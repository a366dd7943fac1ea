using UnityEngine;
using System.Collections;

/// <summary>
/// Activates pooled targets in turn at the spawner's position and sends each toward the position of
/// its first child.
/// </summary>
public class LinearTargetControl : MonoBehaviour {

    //The array of enemies that the Target Generator controls.
    public GameObject[] targets;

    //The position where the target should be move to.
    Vector2 moveToPos;

    //Control variable that tells which target to activate.
    int targetControl;

    //The length of the Targets array.
    int targetsLength;

    [Range(1, 10)]
    public float targetMoveSpeed = 3f;
    [Range(1, 10)]
    public float spawnTime = 3f;

    void OnEnable(){
        
        // The spawner needs at least one child to mark the end point of the path.
        moveToPos = transform.GetChild(0).position;

        targetsLength = targets.Length;
    }

    public void SpawnTargets(){

        StartCoroutine(_SpawnTargets());
    }

    IEnumerator _SpawnTargets(){

        while(true){

            // After the last target the index wraps to 0, so an old target may be reused while it
            // is still moving.
            targets[targetControl].SetActive(true);

            targets[targetControl].transform.position = transform.position;

            //Call Move Method of the LinearTarget Script.
            targets[targetControl].GetComponent<LinearTarget>().Move(moveToPos, targetMoveSpeed);
            targetControl++;

            if(targetControl == targetsLength){

                targetControl = 0;
            }

            // The loop never ends by itself, so spawning stops only when this object is disabled
            // or destroyed.
            yield return new WaitForSeconds(spawnTime);
        }
    }
}
