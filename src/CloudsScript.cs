/*
 * Moves a cloud sprite across the screen between two anchor points, then hands control back to its
 * parent CloudManagerScript. Move sets the tint, sprite, scale and starting side, then starts the
 * MoveClouds coroutine. When the cloud reaches the far side, it deactivates itself, lowers the
 * manager's activeClouds count and asks the manager for one or two new clouds. Awake needs the
 * object to be a child of the manager, and leftPosition and rightPosition must be set before Move
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudsScript : MonoBehaviour
{
    CloudManagerScript manager;

    [HideInInspector]
    public Transform leftPosition;

    [HideInInspector]
    public Transform rightPosition;

    [HideInInspector]
    public Color myColor;

    int sideControl;

    private void Awake()
    {
        manager = transform.parent.GetComponent<CloudManagerScript>();
    }

    /// <summary>
    /// Picks the tint by level: levels below 10 use bridgeColor, 10 to 19 use roadColor, and 20 or
    /// above use desertColor.
    /// </summary>
    public void Move()
    {

        //levels
        if (LevelManagerScript.Instance.precisionLevelID < 10)
        {
            myColor = manager.bridgeColor;
        }
        else if (LevelManagerScript.Instance.precisionLevelID >= 10 && LevelManagerScript.Instance.precisionLevelID < 20)
        {
            myColor = transform.parent.GetComponent<CloudManagerScript>().roadColor;
        }
        else
        {
            myColor = transform.parent.GetComponent<CloudManagerScript>().desertColor;
        }

        //iniz
        GetComponent<SpriteRenderer>().color = myColor;
        // The integer Random.Range excludes its upper bound, so the index is 0 to 2 and
        // cloudSprites needs at least three entries.
        GetComponent<SpriteRenderer>().sprite = manager.cloudSprites[Random.Range(0, 3)];
        float myScale = Random.Range(0.5f, 0.8f);
        transform.localScale = new Vector2(myScale,myScale);
      
        // Gives 0 or 1; 0 starts the cloud on the left.
        sideControl = Random.Range(0,2);

        StartCoroutine(MoveClouds());

    }

    IEnumerator MoveClouds()
    {
        //start on the left
        if (sideControl == 0)
        {
            transform.position = new Vector2(leftPosition.position.x, leftPosition.position.y + Random.Range(-1f, 1f));
            // The distance is divided by a random 80 to 100, so each crossing lasts about that
            // many seconds. For example, a distance of 20 divided by 80 gives 0.25 units per
            // second, which is 80 seconds.
            float speed = Mathf.Abs(Vector2.Distance(transform.position, rightPosition.position) / Random.Range(80f, 100f));
            // MoveTowards lands exactly on the target without overshooting, so the exact x
            // comparison does end the loop.
            while (transform.position.x != rightPosition.position.x)
            {
                transform.position = Vector2.MoveTowards(transform.position, rightPosition.position, speed * Time.deltaTime);
                yield return null;
            }
        }
        //start on the right
        else
        {
            transform.position = new Vector2(rightPosition.position.x, rightPosition.position.y + Random.Range(-1f, 1f));
            float speed = Mathf.Abs(Vector2.Distance(leftPosition.position, transform.position) / Random.Range(80f, 100f));
            while (transform.position.x != leftPosition.position.x)
            {
                transform.position = Vector2.MoveTowards(transform.position, leftPosition.position, speed * Time.deltaTime);
                yield return null;
            }
        }

        gameObject.SetActive(false);
        manager.activeClouds--;
        manager.GenerateCloud();
        // One chance in three of spawning an extra cloud.
        if(Random.Range(0,3) == 0)
        {
            manager.GenerateCloud();
        }
    }
}
