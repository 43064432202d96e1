/*
 * Unlocking a level only deactivates its Lock object.
 */
using UnityEngine;

public class LockedLevels : MonoBehaviour
{
    public GameObject Lock;

    public void UnLockLevels()
    {
        Lock.SetActive(false);
    }
}
