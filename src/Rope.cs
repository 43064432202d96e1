using UnityEngine;

public class Rope : MonoBehaviour
{
    /// <summary>
    /// The rope goes inactive, so it lets go of what hangs from it and no later swipe hits it.
    /// </summary>
    public void Break(Vector2 point)
    {
        gameObject.SetActive(false);
    }
}
