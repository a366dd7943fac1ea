/*
 * Makes sure a GameModeSelection object exists, loads level data, then loads scene index 1. Local
 * data is always parsed; with network access a download is also tried, saved to PlayerPrefs under
 * "levelsxml" and parsed. Update waits for the download or a five-second timeout before loading
 * the scene, and with no network it loads the scene on the first frame.
 */
using UnityEngine;
using System.Collections;

public class LevelAsyncLoading : MonoBehaviour
{
    public GameObject GameModeSelectionObject;

    float waitTime = 0;
    bool waitForXML;
    bool xmlDownloaded;

    void OnEnable()
    {
        if (!FindObjectOfType<GameModeSelection>())
        {
            GameObject GM = Instantiate(GameModeSelectionObject) as GameObject;
            GM.name = "GameModeSelection";
        }
    }

    public void Start()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            waitForXML = true;
            GameModeSelection.ParseLocalXML();
            StartCoroutine(Wait5SecondsForXML());
            // Started by name so the timeout coroutine can stop it with
            // StopCoroutine("DownloadXML").
            StartCoroutine("DownloadXML");
        }
        else
        {
            GameModeSelection.ParseLocalXML();
        }
    }

    void Update()
    {
        // Level 1 loads once the level data is ready: downloaded, timed out, or not waited for.
        if (!waitForXML || xmlDownloaded)
        {
            Application.LoadLevel(1);
        }
    }

    IEnumerator DownloadXML()
    {
        string xmlUrl = "https://ia601507.us.archive.org/18/items/LevelInfo50LVLS/LevelInfo50LVLS.xml";
        WWW wwwXML = new WWW(xmlUrl);
        yield return wwwXML;
        if (wwwXML.error == null)
        {
            PlayerPrefs.SetString("levelsxml", wwwXML.text);
            GameModeSelection.ParseWebXML();
        }
        else
        {
            GameModeSelection.ParseLocalXML();
        }
        PlayerPrefs.Save();
        xmlDownloaded = true;
    }

    IEnumerator Wait5SecondsForXML()
    {
        // Five one-second waits, so the timeout falls about five seconds after Start.
        while(waitTime < 5)
        {
            waitTime++;
            yield return new WaitForSeconds(1);
        }
        StopCoroutine("DownloadXML");
        waitForXML = false;
        xmlDownloaded = true;
    }
}
