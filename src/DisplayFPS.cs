using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate over each interval, plus the lowest and highest single-frame rate
/// seen in that interval.
/// </summary>
public class DisplayFPS : MonoBehaviour
{
	Text textDisplay;
	float accum = 0.0f;
	int frames = 0;
	float timeleft;
	public float updateInterval = 0.5f;
	int max=0;
	int min=2000;
	void  Start()
	{	
		textDisplay=GetComponent<Text>();
		if( !textDisplay )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	void  Update()
	{
		timeleft -= Time.deltaTime;
		// Adds the time-scaled rate for this frame, so the average drops when the game is slowed
		// or paused. At a time scale of zero the average reads 0.
		accum += Time.timeScale/ Time.deltaTime;
		++frames;
		int cur=Mathf.RoundToInt(1.0f/ Time.deltaTime);
		max=Mathf.Max(max,cur);
		// Starting min at 2000 and max at 0 means any real frame replaces them.
		min=Mathf.Min(min,cur);

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0 )
		{

			// display average fps without fractional digits, with min and max of the interval
			float fps = accum/frames;
			textDisplay.text = System.String.Format("{0:F0} FPS <size=24>[{1} - {2}]</size>",fps,min,max);
			// Resetting to the full interval drops any overshoot, so intervals drift slightly
			// longer than updateInterval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
			max=0;
			min=2000;
		}
	}
}
