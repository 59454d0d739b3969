/*
 * Holds the player camera and publishes the most recently awakened instance.
 */
using UnityEngine;

public class InteractionGameManager : MonoBehaviour
{
    public static InteractionGameManager instance;
    public GameObject playerCamera;

    void Awake()
    {
        instance = this;
    }
}
