/*
 * Robot head state: its controller plus holding and work-done flags.
 */
using UnityEngine;

public class Picker : MonoBehaviour
{
    public RobotController robot;
    public bool holding;
    public bool workDone;
}
