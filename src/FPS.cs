/*
 * Measures frame rate from real elapsed time, averaging per-frame rates over intervals of
 * updateInterval seconds; Update refreshes fps at each interval end, and HasFPS reports true once
 * more than two intervals have finished.
 */
using UnityEngine;


public class FPS : MonoBehaviour
{
	public float updateInterval = 1.0f;
     
    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    
    private float timeleft; // Left time for current interval
    
	public float fps = 30;
	private float lastSample=0;
	
	private int gotIntervals = 0;
	
	private int height;
	
    void Start()
    {
		height = Screen.height ;
		
        guiText.pixelOffset = new Vector2(Screen.width / 4, height/2-8);
		
        timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
        guiText.text = string.Empty;
    }
    
    float GetFPS()
    {
        return fps;
    }
	
    bool HasFPS()
    {
        return gotIntervals > 2;
    }
    
    void Update()
    {
        ++frames;
            
        float newSample = Time.realtimeSinceStartup;
            float deltaTime = newSample - lastSample;
            lastSample = newSample;
            
            timeleft -= deltaTime;
            // Sums each frame's instantaneous rate, so fps is the mean of those rates: frames of
            // 0.02 s and 0.04 s add 50 and 25, giving 37.5 rather than 2/0.06 = 33.3.
            accum += 1.0f / deltaTime;
            
            // Interval ended - store the average and start new interval
            if (timeleft <= 0.0)
            {
            
                fps = accum / frames;
            
                timeleft = updateInterval;
                accum = 0.0f;
                frames = 0 ;
                ++gotIntervals;
            }
    }
}
