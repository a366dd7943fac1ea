/*
 * Folds and unfolds the gunstock: a horizontal swipe over this object, or a StaviKapislu call,
 * toggles the static drska flag and plays the Gunstock clip on Drska_Levo forward or in reverse
 * with the cock sound. OnMouseDown records the swipe start, and OnMouseUp reads the end point
 * against it, so the two work as a pair. When m203 is set, each toggle also sets targetOrtho,
 * which LateUpdate eases the main camera toward while the scroll wheel shifts it within
 * minOrtho..maxOrtho.
 */
using UnityEngine;
using System.Collections;

public class gunstock : MonoBehaviour {

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;

	private Quaternion originalLocalRotation;
	public bool m203 = false;

	public static bool drska = false;
 
	public static bool prstDole = false;
	
  	public AudioClip cock;
  	public AudioClip Locked;
	
	//CAMERA DATA
    public float targetOrtho;
	public float targetOrtho1;
	public float targetOrtho2;
    public float zoomSpeed = 1.0f;
    public float smoothSpeed = 2.0f;

    public float minOrtho = 2.0f;
    public float maxOrtho = 10.0f;
	//END CAMERA DATA
	
	void Start () {
	  // Statics keep their values across scene loads, so both flags are reset here to start folded
	  // and unpressed.
	  drska = false;
	  prstDole = false;

	  //CAMERA HEIGHT
      targetOrtho = Camera.main.orthographicSize;
	  // Zoom targets used only with m203: 3.7 when drska turns true, 5.0 when it turns false.
	  targetOrtho1 = 3.7f;
	  targetOrtho2 = 5.0f;
	  //END CAMERA HEIGHT
	}

	//gunstock case - M203
	
	void OnMouseDown(){
		
		prstDole = true;
		
		firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}

	public void StaviKapislu(){
      //NEZGODE U UPRAVLJANJU DRSKOM
  	  var s_gunstock = GameObject.Find ("Drska_Levo");
	  Animation gunstock_animation = s_gunstock.GetComponent<Animation> ();

      var s_gunstock1 = GameObject.Find ("Drska_Levo");
		AudioSource gunstock_source = s_gunstock1.GetComponent<AudioSource> ();

		if ( drska == false) {
			if ( m203 == false ) 
				StartCoroutine(Shake());			
			
			drska = true;
			// Plays forward from the start; the fold branch plays the same clip from its end at
			// speed -1, so one clip serves both directions.
			gunstock_animation["Gunstock"].normalizedTime = 0.0f;
			gunstock_animation["Gunstock"].speed = 1f;
			gunstock_animation.CrossFade ("Gunstock");

			if ( m203 == true ) {
					targetOrtho = targetOrtho1;
			}
			gunstock_source.PlayOneShot(cock);
		} else if (drska == true) {
			drska = false;
			gunstock_animation["Gunstock"].normalizedTime = 1.0f;
			gunstock_animation["Gunstock"].speed = -1f;
			gunstock_animation.CrossFade ("Gunstock");
			if ( m203 == true ) {
					targetOrtho = targetOrtho2;
			}
			gunstock_source.PlayOneShot(cock);
		}
	}

	
	void OnMouseUp(){
      //NEZGODE U UPRAVLJANJU DRSKOM
  	  var s_gunstock = GameObject.Find ("Drska_Levo");
	  Animation gunstock_animation = s_gunstock.GetComponent<Animation> ();

      var s_gunstock1 = GameObject.Find ("Drska_Levo");
		AudioSource gunstock_source = s_gunstock1.GetComponent<AudioSource> ();

		secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

		// Only direction matters after normalizing: a drag of (100, 20) becomes about (0.98,
		// 0.20), inside the ±0.5 vertical band, so it counts as a right swipe; a tap with no
		// movement normalizes to (0, 0) and falls through to Locked.
		currentSwipe.Normalize();

		// While m203_reload.anim_run or granade_script.animRun is set, a swipe neither toggles nor
		// plays any sound.
		if( !m203_reload.anim_run && !granade_script.animRun)
		{

			// Right swipe unfolds, left swipe folds; any other direction plays Locked.
			if( currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f )
			{
				if ( drska == false) {
					if ( m203 == false ) 
						StartCoroutine(Shake());			
			
					drska = true;
					gunstock_animation["Gunstock"].normalizedTime = 0.0f;
					gunstock_animation["Gunstock"].speed = 1f;
					gunstock_animation.CrossFade ("Gunstock");
					if ( m203 == true ) {
						targetOrtho = targetOrtho1;
					}
					gunstock_source.PlayOneShot(cock);
				}
			}else if( currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f )
			{
				if (drska == true) {
					drska = false;
					gunstock_animation["Gunstock"].normalizedTime = 1.0f;
					gunstock_animation["Gunstock"].speed = -1f;
					gunstock_animation.CrossFade ("Gunstock");
					if ( m203 == true ) {
						targetOrtho = targetOrtho2;
					}
					gunstock_source.PlayOneShot(cock);
				}
			}else{
				gunstock_source.PlayOneShot(Locked);
			}
			
		}

		prstDole = false;
	}
	

	private IEnumerator Shake(){
		
			yield return new WaitForSeconds (0.175f);
			shakeRotate.rotateFloat = 0.17f;
			shakeRotate.rotate = 1.0f;
			yield return new WaitForSeconds (0.13f);
			shakeRotate.rotateFloat = 0.1f;
			shakeRotate.rotate = 0.0f;
	}
	
	void LateUpdate(){
		if(m203 == true){
		    float scroll = Input.GetAxis("Mouse ScrollWheel");

            targetOrtho -= scroll * zoomSpeed;
            // Scrolling up lowers the target; e.g. scroll 0.1 with zoomSpeed 1 takes 5.0 to 4.9,
            // and the clamp keeps it within 2..10.
            targetOrtho = Mathf.Clamp(targetOrtho, minOrtho, maxOrtho);

            // Moves at most smoothSpeed units per second, so easing from 5.0 to 3.7 at 2 takes
            // 0.65 s.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeed * Time.deltaTime);
		}
	}
	//end gunstock case - M203

}
