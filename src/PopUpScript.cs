/*
 * HideAll deactivates each direct child of PopUp, while PopUp itself keeps its own state.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour
{
    public Transform PopUp;

    public void HideAll()
    {
        for (int i = 0; i < PopUp.childCount; i++)
        {
            PopUp.GetChild(i).gameObject.SetActive(false);
        }
    }
}
