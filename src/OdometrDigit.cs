using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controlls on single digit behaviour. For animation purpose there are several digits on top and several below that catch next number
/// </summary>
public class OdometrDigit : MonoBehaviour
{
    /// <summary>
    /// Array of digit rect transforms
    /// </summary>
    public RectTransform[] digitRectArr;

    /// <summary>
    /// Array of digit texts
    /// </summary>
    public Text[] digitTextArr;

    /// <summary>
    /// Does digit go over level border before digits under or after (used for animation)
    /// </summary>
    public bool isFistDigit;
    public bool isSnapDigit;

    /// <summary>
    /// Size of single shown digit in linear size
    /// </summary>
    public float digitSize = 22;

    int digitValue;
    float digitPos;

    string[] int2str = new string[10] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};

    void Start()
    {
        SetCurrentDigit(0);
    }

    public void SetDigitValue(float newValue)
    {
        // The value can be any size, as higher places are carried in; SetCurrentDigit keeps only
        // the ones place via % 10.
        int curDigit=Mathf.FloorToInt(newValue);
        float curDigitPos=newValue-curDigit;
        // Texts are rewritten only when the digit changes, not every frame.
        if (digitValue != curDigit)
        {
            SetCurrentDigit(curDigit);
        }

        SetTextPositions(curDigitPos);
    }

    public void SetEndValue(float newValue)
    {
        int curDigit=Mathf.FloorToInt(newValue);
        SetCurrentDigit(curDigit);
        for (int i = 0; i < 2; i++)
        {
            // Places the two texts at rest: the current digit at 0 and the one above at
            // +digitSize.
            digitRectArr[i].anchoredPosition = new Vector2(0, digitSize - (i * digitSize));
        }
    }

    void SetTextPositions(float newDigitPos)
    {
        if (isFistDigit)
        {
            SmoothTextPosition(newDigitPos);
        }
        else
        {
            SnapTextPosition(newDigitPos);
        }
    }

    void SnapTextPosition(float newDigitPos)
    {
        // Non-leading digits stay put until the last tenth of their range, then roll fully. At 0.9
        // the roll is about 0.09, and at 1.0 it is about 1.0.
        newDigitPos = newDigitPos > 0.9f
            ? (newDigitPos - 0.89f) * 9.091f
            : 0;
        
        for (int i = 0; i < 2; i++)
        {
            // Shifts both texts down by the fraction of one digit height, so the next digit rolls
            // in from above.
            digitRectArr[i].anchoredPosition = new Vector2(0, -(newDigitPos * digitSize + digitSize * (i - 1)));
        }
    }


    void SmoothTextPosition(float newDigitPos)
    {
        for (int i = 0; i < 2; i++)
        {
            digitRectArr[i].anchoredPosition = new Vector2(0, -(newDigitPos * digitSize + digitSize * (i - 1)));
        }
    }

    void SetCurrentDigit(int newDigit)
    {
        digitValue = newDigit;
        for (int i = 0; i < 2; i++)
        {
            // Text 0 shows the next digit and text 1 the current one. Negative values are wrapped
            // into 0..9, so -1 is shown as 9.
            int curDigit = ((digitValue - i + 1) % 10 + 10) % 10;
            digitTextArr[i].text = int2str[curDigit];
        }
    }
}
