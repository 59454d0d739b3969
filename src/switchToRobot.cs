/*
 * Runs a two-robot sequence. When the elevator enters this trigger, control passes to the first
 * robot. When that robot's work is done, control switches to the second. When the second is done,
 * the player camera comes back and the workshop prefab is told the task is finished. Guide arrows
 * light in the order 4, 0, 1, 2, 3, and each one advances only while the one before it is active,
 * so each step fires once.
 */
using UnityEngine;
using UnityEngine.UI;

public class switchToRobot : MonoBehaviour
{
    public GameObject elevatorSlider;
    public GameObject[] Cameras;

    public GameObject elevator;
    public GameObject prefab;

    public Picker[] RobotHeads;
    public GameObject[] arrows;


    void OnTriggerEnter(Collider other)
    {
        // Matched by name, so any object with the elevator's name triggers the handover.
        if (other.gameObject.name.Equals(elevator.name))
        {
            elevatorSlider.SetActive(false);
            elevator.GetComponentInParent<ElevatorController>().enabled = false;
            elevator.transform.position = gameObject.transform.position;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            RobotHeads[0].robot.ShowUI();
            Cameras[0].SetActive(false);
            Cameras[1].SetActive(true);
            arrows[4].SetActive(false);
            arrows[0].SetActive(true);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // StartRobot2 clears workDone, so this branch runs once per completion; the else means the
        // second robot is only checked in frames where the first is not done.
        if (RobotHeads[0].workDone)
        {
            StartRobot2();

        }
        else if (RobotHeads[1].workDone)
        {
            if (arrows[3].activeInHierarchy)
            {
                arrows[3].SetActive(false);
            }
            InteractionGameManager.instance.playerCamera.GetComponent<VehicleCamera>().target = RobotHeads[1].transform;
            // The player camera copies the second robot camera's pose before that camera is
            // switched off, so the view does not jump.
            InteractionGameManager.instance.playerCamera.transform.SetPositionAndRotation(Cameras[2].transform.position, Cameras[2].transform.rotation);
            InteractionGameManager.instance.playerCamera.SetActive(true);
            Cameras[2].SetActive(false);
            prefab.GetComponent<WorkShopPrefab>().Done();
            // Disabling the component stops Update, so the finish sequence runs once.
            enabled = false;
        }
        if (RobotHeads[0].holding)
        {
            if (arrows[0].activeInHierarchy)
            {
                arrows[0].SetActive(false);
                if (!arrows[1].activeInHierarchy)
                {
                    arrows[1].SetActive(true);
                }
                
            }
        }
        if (RobotHeads[1].holding)
        {
            if (arrows[2].activeInHierarchy)
            {
                arrows[2].SetActive(false);
                if (!arrows[3].activeInHierarchy)
                {
                    arrows[3].SetActive(true);
                }
            }
        }
    }
    void StartRobot2()
    {
        if (arrows[1].activeInHierarchy)
        {
            arrows[1].SetActive(false);
            if (!arrows[2].activeInHierarchy)
            {
                arrows[2].SetActive(true);
            }
        }
            
        RobotHeads[0].workDone = false;
        RobotHeads[0].robot.HideUI();
        RobotHeads[1].robot.ShowUI();
        Cameras[1].SetActive(false);
        Cameras[2].SetActive(true);
    }
}
