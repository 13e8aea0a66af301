using UnityEngine;

/// <summary>
/// Controls odometr behaviour
/// </summary>
public class Odometr : MonoBehaviour
{
    OdometrDigit[] digitArr;

    void Awake()
    {
        digitArr = GetComponentsInChildren<OdometrDigit>(true);
    }

    /// <summary>
    /// Sets odometr to given position
    /// </summary>
    /// <param name="posX">New positon (in game world)</param>
    public void SetValue(float posX)
    {
        int distanceLen = digitArr.Length;
        // Scales the value so the leftmost digit gets it as a value below 10. For example, with 4
        // digits, 1234.5 becomes 1.2345.
        float value = posX / Mathf.Pow(10, distanceLen - 1);

        for (int i = 1; i <= distanceLen; i++)
        {
            // Fills digits from the last array element to the first, multiplying by 10 each step.
            // With the example above, they get 1.2345, 12.345, 123.45 and 1234.5.
            digitArr[distanceLen - i].SetDigitValue(value);
            value *= 10;
        }
    }
    
    /// <summary>
    /// Sets odometr to given position, without lowest digit animation
    /// </summary>
    /// <param name="posX">New positon (in game world)</param>
    public void SetEndValue(float posX)
    {
        int distanceLen = digitArr.Length;

        for (int i = 1; i <= distanceLen; i++)
        {
            digitArr[distanceLen - i].SetEndValue(posX / Mathf.Pow(10, distanceLen - i));
        }
    }
}
