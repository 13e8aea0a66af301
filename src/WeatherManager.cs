using UnityEngine;

public class WeatherManager : MonoBehaviour
{
    public GameObject[] weatherEffects;

    /// <summary>
    /// Switches off every weather effect
    /// </summary>
    public void SetNormalWeather()
    {
        foreach (GameObject effect in weatherEffects)
        {
            effect.SetActive(false);
        }
    }
}
