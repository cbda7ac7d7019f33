/*
 * Copies the pressed state from each press callback into active.
 */
using UnityEngine;

public class ActiveButtonOnPress:MonoBehaviour
{
    public bool active;

    public void OnPress(bool isPressed)
    {
        active = isPressed;
    }
}
