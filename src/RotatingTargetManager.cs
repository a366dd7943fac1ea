using UnityEngine;
using System.Collections;

/// <summary>
/// Pops up random rotating targets from the pool, with activeTargets counting how many are up.
/// </summary>
public class RotatingTargetManager : MonoBehaviour {

    //The array of enemies that the Target Generator controls.
    public GameObject[] targets;

    //Control variable that tells which target to activate.
    int targetControl;

    //Count board integer that controls how many targets are active..
    [HideInInspector]
    public int activeTargets;
    int targetsLength;

    [Range(1, 5)]
    public int maxTargets;
    public float spawnTime = 2;

    public void GenerateTargets(){

        activeTargets = 0;
        targetsLength = targets.Length;
        StartCoroutine(_GenerateTargets());
    }

    //Activate random targets at regular intervals while few enough are active.
    IEnumerator _GenerateTargets(){
        
        while(true){
            
            if(activeTargets < maxTargets){

                    targetControl = Random.Range(0, targetsLength);

                    // If the chosen target is already up, one more random pick is made after half
                    // a second, then the loop restarts. Only a target raised is counted.
                    if(targets[targetControl].activeSelf){

                        yield return new WaitForSeconds(0.5f);
                        StartCoroutine(ActivateTarget());
                    break;
                }
                    activeTargets += 1;
                    targets[targetControl].SetActive(true);
            }
            yield return new WaitForSeconds(spawnTime);
        }
    }

    IEnumerator ActivateTarget(){

        targetControl = Random.Range(0, targetsLength);
        if(targets[targetControl].activeSelf){

            //Do nothing
        } else{

            activeTargets += 1;
            targets[targetControl].SetActive(true);
        }
        yield return new WaitForSeconds(spawnTime);
        StartCoroutine(_GenerateTargets());
    }
}
