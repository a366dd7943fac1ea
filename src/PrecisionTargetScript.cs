/*
 * Moves a target back and forth along x between bounds taken from its own width, using two
 * coroutines that start each other at each end.
 */
using UnityEngine;
using System.Collections;

public class PrecisionTargetScript : MonoBehaviour {

    float leftX;
    float rightX;
    float moveSpeed;

    public void CalculateBounds(){

        // For example, a scale of 1.5 gives bounds of -3 and 3 and a speed of 1.5, so each 6-unit
        // sweep takes 4 seconds.
        rightX = transform.localScale.x * 2;
        leftX = -rightX;
        // Units per second; each frame moves by its own frame time.
        moveSpeed = rightX / 2;

        StartCoroutine(MoveTargetToLeft());
    }

    IEnumerator MoveTargetToLeft(){

        while(transform.position.x > leftX){

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(leftX, transform.position.y, 1), moveSpeed * Time.deltaTime);
            yield return null;
        }

        StartCoroutine(MoveTargetToRight());
    }

    IEnumerator MoveTargetToRight(){

        while(transform.position.x < rightX){

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(rightX, transform.position.y, 1), moveSpeed * Time.deltaTime);
            yield return null;
        }

        StartCoroutine(MoveTargetToLeft());
    }
}
