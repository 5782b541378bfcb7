/*
 * Counts down a total in milliseconds. It raises countEvent with the remaining total once at
 * start, then again each time interval milliseconds of frame time pass. It stops itself once the
 * total reaches zero or below.
 */
using UnityEngine;

/// <summary>
/// Simulate the internal timer framework.
/// Make a down counting pretime to the battle
/// </summary>
public class TimerCounter : MonoBehaviour {
	public event EventWithLong countEvent;
	
	private long totalMS;
	private long interval;
	private long totalMSTimer;
	
	private bool isStart;
	
	public TimerCounter ()
	{
	}
	
	public void startCountSeconds(long pTotalMS, long pInterval){
		totalMS = pTotalMS;
		interval = pInterval;
		totalMSTimer = pInterval;
		
		isStart = true;
		
		countOneTime();
	}
	
	public void stopCountSeconds() {
		isStart = false;
	}
	
	public bool isCounting() {
		return isStart;	
	}
	
	void Update()
	{
		if(!isStart) return;
		
		// For example, a total of 3000 with an interval of 1000 raises 3000, then 2000, 1000 and
		// 0, and then stops.
		totalMSTimer -= (long)(Time.deltaTime*1000);
		
		if(totalMSTimer <= 0) {
			totalMSTimer = interval;
			
			totalMS -= interval;
			
			countOneTime();
			
			if(totalMS <= 0) {
				isStart = false;
			}
		}
	}
	
	private void countOneTime() {
		if(countEvent != null) countEvent(totalMS);	
	}
}
