/*
 * Shows tutorial pages one per OK, then stores the key and restores time.
 */
using UnityEngine;

public class Tutorials : MonoBehaviour
{
    public GameObject[] pages;
    /// <summary>
    /// -1 means no page is shown yet, so with three pages the fourth call finishes.
    /// </summary>
    int page = -1;

    public void tutorialOk()
    {
        if (page >= 0)
        {
            pages[page].SetActive(false);
        }
        if (++page < pages.Length)
        {
            pages[page].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            Time.timeScale = 1f;
            enabled = false;
        }
    }
}
