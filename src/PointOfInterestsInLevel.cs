/*
 * Marker component whose enabled flag is its only state.
 */
using UnityEngine;

public class PointOfInterestsInLevel : MonoBehaviour
{
}
