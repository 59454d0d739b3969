/*
 * On start, launches the tutorial and pauses game time when no "Tutorial" preference is saved,
 * otherwise enables the level's points of interest.
 */
using UnityEngine;

public class tutorialchecker : MonoBehaviour
{
    void Start()
    {
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            InteractionGameManager.instance.GetComponent<Tutorials>().enabled = true;
            InteractionGameManager.instance.GetComponent<Tutorials>().tutorialOk();
            Time.timeScale = 0f;
        }        
        else{

        GetComponent<PointOfInterestsInLevel>().enabled = true;

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
