/*
 * Each time the panel is enabled, it fills a level briefing from the level manager's data for the
 * selected precision level: level number, weapon name, ammo, distance, required score and time
 * limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationMenuScript : MonoBehaviour {

    public Text levelID;
    public Text weaponName;
    public Text ammoDisplay;
    public Text distanceDisplay;
    public Text reqScoreDisplay;
    public Text timeDisplay;
    public Color defaultColor;

    void OnEnable(){

        // The ID is zero-based, so an ID of 0 shows as "Level 1".
        levelID.text = "Level " + (LevelManagerScript.Instance.precisionLevelID + 1).ToString();

        // The parent object must carry a UIScript, whose name list is indexed by the selected
        // weapon.
        weaponName.text = transform.parent.GetComponent<UIScript>().tmpName[LevelManagerScript.Instance.selectedWeapon];
        ammoDisplay.text = LevelManagerScript.Instance.levels[LevelManagerScript.Instance.precisionLevelID].numberOfAmmo.ToString();
        distanceDisplay.text = LevelManagerScript.Instance.levels[LevelManagerScript.Instance.precisionLevelID].targetDistance.ToString() + "M";
        reqScoreDisplay.text = LevelManagerScript.Instance.levels[LevelManagerScript.Instance.precisionLevelID].reqScore.ToString() + " pts";

        // A time of zero shows a sideways 8 in the default color. Each branch sets its own
        // rotation, so a reused panel never keeps the other branch's angle.
        if(LevelManagerScript.Instance.levels[LevelManagerScript.Instance.precisionLevelID].time == 0){

            timeDisplay.rectTransform.eulerAngles = new Vector3(0, 0, 90);
            timeDisplay.text = "8";
            timeDisplay.color = defaultColor;
        } else{

            timeDisplay.rectTransform.eulerAngles = new Vector3(0, 0, 0);
            timeDisplay.text = LevelManagerScript.Instance.levels[LevelManagerScript.Instance.precisionLevelID].time.ToString() + " S";
            timeDisplay.color = Color.red;
        }
    }
}
