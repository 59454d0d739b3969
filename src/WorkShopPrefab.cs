/*
 * Done sets a public flag that other code reads.
 */
using UnityEngine;

public class WorkShopPrefab : MonoBehaviour
{
    public bool done;

    public void Done()
    {
        done = true;
    }
}
