using UnityEngine;
using System.Collections;

/// <summary>
/// Pop-up target whose parent is animated down when hit or after staying up for 4 to 7 seconds.
/// </summary>
public class RotatingTargetScript : MonoBehaviour {

    //The particles that spawn  when target is destoyed
    GameObject particles;

    //The HP that a target spawns with.
    int HP;

    //The initial value of the HP.
    int value;

    float randomTimeBeforeDeactivation;

    void OnEnable(){

        //Generate a random amount of time before deactivating the target.
        randomTimeBeforeDeactivation = Random.Range(4f, 7f);

        //Get a random HP value for the spawned target.
        HP = Random.Range(1, 4);

        //Change color and size based on HP.
        if(HP == 1){

            GetComponent<SpriteRenderer>().color = Color.yellow;
            // The scale runs from 1.4 down to 1 as HP rises, so the stronger targets are smaller.
            transform.localScale = new Vector2(1.4f, 1.4f);
        } else if(HP == 2){

            GetComponent<SpriteRenderer>().color = Color.magenta;
            transform.localScale = new Vector2(1.2f, 1.2f);
        } else{

            GetComponent<SpriteRenderer>().color = Color.red;
            transform.localScale = new Vector2(1f, 1f);
        }

        //Get the initial value of the HP of the target.
        value = HP;

        //Destory current children on enable.
        for(int i = 0; i < transform.childCount; i++){

            Destroy(transform.GetChild(i).gameObject);
        }

        // Each enable starts its own countdown that lowers the target when the time runs out.
        StartCoroutine(RandomDeactivation());
    }


    //Decrement the HP of the target. If the health reaches 0, destroy the target and instantiate the partiles.
    void ReduceHP(){

        HP -= 1;
        if(HP == 2){

            GetComponent<SpriteRenderer>().color = Color.magenta;
        } else if(HP == 1){

            GetComponent<SpriteRenderer>().color = Color.yellow;
        } else if(HP == 0){            

            // The score is based on the starting HP, so stronger targets are worth more.
            LevelManagerScript.Instance.ChangeComboAndScore(1, value);

            particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity) as GameObject;
            Destroy(particles, 1.2f);

            //Reduce the count to make targets spawn.
            LevelManagerScript.Instance.GetComponent<RotatingTargetManager>().activeTargets -= 1;

            //Go Down.
            transform.parent.GetComponent<Animator>().Play("GoDown", 0, 0);
            // The countdown is stopped, so the count drops only once.
            StopAllCoroutines();
            StartCoroutine(DeactiateTarget());            
        }
    }

    IEnumerator DeactiateTarget(){

        //Wait for target to go down.
        yield return new WaitForSeconds(.75f);
        //When the target falls and the particles are produced, wait for it to destroy.
        // The parent is the object that is deactivated, which also disables this script and its
        // coroutines.
        transform.parent.gameObject.SetActive(false);
    }

    //Generate a random amount of time to deactivate the target.
    IEnumerator RandomDeactivation(){

        yield return new WaitForSeconds(randomTimeBeforeDeactivation);
        transform.parent.GetComponent<Animator>().Play("GoDown", 0, 0);
        LevelManagerScript.Instance.GetComponent<RotatingTargetManager>().activeTargets -= 1;
        // A target going down is no longer hit down, so the count drops only once.
        HP = 0;

        StartCoroutine(DeactiateTarget());
    }
}
