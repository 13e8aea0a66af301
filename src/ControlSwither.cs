using UnityEngine;

public class ControlSwither : MonoBehaviour
{
    /// <summary>
    /// Hint that shows how to drive
    /// </summary>
    public GameObject controlsHint;

    /// <summary>
    /// Shows the hint on the first game only
    /// </summary>
    public void ShowControlsFirstTime()
    {
        controlsHint.SetActive(Storage.isFirstGame());
    }
}
