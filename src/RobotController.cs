/*
 * Shows or hides the assigned UI object, which must be set first.
 */
using UnityEngine;

public class RobotController : MonoBehaviour
{
    public GameObject ui;

    public void ShowUI()
    {
        ui.SetActive(true);
    }

    public void HideUI()
    {
        ui.SetActive(false);
    }
}
