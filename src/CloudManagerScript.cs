using UnityEngine;

/// <summary>
/// Holds the clouds as children and sends idle ones across the sky, between leftPosition and
/// rightPosition, in the colour of the level's scene.
/// </summary>
public class CloudManagerScript : MonoBehaviour {

    public Color bridgeColor;
    public Color roadColor;
    public Color desertColor;
    public Sprite[] cloudSprites;
    public Transform leftPosition;
    public Transform rightPosition;

    [HideInInspector]
    public int activeClouds;

    public void GenerateCloud()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject cloud = transform.GetChild(i).gameObject;
            if (!cloud.activeSelf)
            {
                CloudsScript cs = cloud.GetComponent<CloudsScript>();
                cs.leftPosition = leftPosition;
                cs.rightPosition = rightPosition;
                cloud.SetActive(true);
                activeClouds++;
                cs.Move();
                return;
            }
        }
    }

    public void ClearSkies()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        activeClouds = 0;
    }
}
