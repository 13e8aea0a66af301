using UnityEngine;

/// <summary>
/// Pop-ups shown over the game
/// </summary>
public class PopUpsManager : MonoBehaviour
{
    public GameObject continuePopUp;

    public void ShowContinuePopUp(bool isShow)
    {
        continuePopUp.SetActive(isShow);
    }
}
