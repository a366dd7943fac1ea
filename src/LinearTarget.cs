using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pooled target that gets a random HP of 1 to 3 each time it is enabled; its colour steps down
/// red, magenta, yellow as it is hit.
/// </summary>
public class LinearTarget : MonoBehaviour {

    //The particles that spawn  when target is destoyed
    GameObject particles;

    //The HP that a target spawns with.
    int HP;

    //The initial value of the HP.
    int value;

    void OnEnable(){

        //Get a random HP value for the spawned target.
        HP = Random.Range(1, 4);

        //Change color and size based on HP.
        if(HP == 1){

            // One HP gives the largest target (scale 3), so weaker targets are easier to hit.
            GetComponent<SpriteRenderer>().color = Color.yellow;
            transform.localScale = new Vector2(3, 3);
        } else if(HP == 2){

            GetComponent<SpriteRenderer>().color = Color.magenta;
            transform.localScale = new Vector2(2, 2);
        } else{

            GetComponent<SpriteRenderer>().color = Color.red;
            transform.localScale = new Vector2(1.5f, 1.5f);
        }

        //Get the initial value of the HP of the target.
        value = HP;

        //Destory current children on enable.
        for(int i = 0; i < transform.childCount; i++){

            // Children are cleared on every enable because the object is reused rather than
            // re-instantiated.
            Destroy(transform.GetChild(i).gameObject);
        }
    }


    //Decrement the HP of the target. If the health reaches 0, destroy the target and instantiate the particles.
    void ReduceHP(){

        // Only the values 2, 1 and 0 are handled, so HP must start at 3 or less.
        HP -= 1;
        if(HP == 2){

            GetComponent<SpriteRenderer>().color = Color.magenta;
        } else if(HP == 1){

            GetComponent<SpriteRenderer>().color = Color.yellow;
        } else if(HP == 0){

            //Deactivate the target object.
            gameObject.SetActive(false);

            //Update the count and check if deactivated targets are less than complete limit.
            LevelManagerScript.Instance.ChangeComboAndScore(1, value);

            //Instantiate the particles and destroy the particles after 1.2 seconds.
            particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity) as GameObject;
            // The particle copy is destroyed after 1.2 seconds so burst effects do not pile up in
            // the scene.
            Destroy(particles, 1.2f);
        }
    }
    

    public void Move(Vector2 pos, float speed){

        // A reused target drops the move it may still be making.
        StopAllCoroutines();
        StartCoroutine(_Move(pos, speed));
    }

    IEnumerator _Move(Vector2 pos, float speed){

        // Only x is compared, so the target must be sent along a horizontal path or the loop may
        // stop early or never end.
        while(transform.position.x != pos.x){

            transform.position = Vector2.MoveTowards(transform.position, pos, speed * Time.deltaTime);
            yield return null;
        }
    }
}
