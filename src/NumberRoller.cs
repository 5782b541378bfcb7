/*
 * Animates a UILabel counting from one integer to another. rollNumber works out the step and tick
 * count and starts a System.Timers.Timer. Each tick in roll then advances the shown value by one
 * step until the last tick writes the exact target. Every value shown is wrapped in prefix and
 * suffix.
 */
using UnityEngine;
using System.Timers;

/// <summary>
/// Roll number.
/// Simulate the number counting up and counting down.
/// </summary>
public class NumberRoller : MonoBehaviour
{
	public string prefix;
	public string suffix;
	
	private UILabel numberLabel;
	
	private Timer countTimer;
	
	private int fromNumber;
	private int toNumber;
	private int counter;
	private int totalCount;
	
	private int delta;
	
	// Text from the timer thread, applied to the label in Update on the main thread.
	private string pendingText;
	
	public NumberRoller ()
	{
	}
	
	void Update()
	{
		string text = System.Threading.Interlocked.Exchange(ref pendingText, null);
		if(text != null && numberLabel != null) {
			numberLabel.text = text;
		}
	}
	
	void OnDisable()
	{	
		if(countTimer != null) {
			countTimer.Dispose();
			countTimer.Close();
		}
	}
	
	/// <summary>
	/// Rolls the number.
	/// Rearch the taget value with the right speed
	/// </summary>
	/// <param name='pFrom'>
	/// P from.
	/// </param>
	/// <param name='pTo'>
	/// P to.
	/// </param>
	/// <param name='pTime'>
	/// P time.
	/// </param>
	/// <param name='pDelta'>
	/// P delta.
	/// </param>
	public void rollNumber(int pFrom,int pTo,float pTime, int pDelta = 1)
	{
		fromNumber = pFrom;
		toNumber = pTo;
		counter = 0;
		// For example, 0 to 100 with pDelta 5 gives 20 steps of +5, so over 2 seconds there is a
		// tick every 100 ms.
		totalCount = Mathf.Abs(pTo-pFrom)/pDelta;
		delta = pFrom>pTo?-pDelta:pDelta;
		
		//if time interval is too small, just modify it
		if(pTime/totalCount < 0.05f) {
			// This caps ticks at no faster than 50 ms. For example, 0 to 100 by 1 in 2 seconds
			// gives 40 ticks, the step is widened to cover the range, and the 40th tick writes 100.
			totalCount = (int)(pTime/0.05f);
			if(totalCount > 0) delta = (pTo-pFrom)/totalCount;
		}
		
		//if the value is the same, do nothing
		if(totalCount == 0) return;
				
		if(numberLabel == null) {
			numberLabel = GetComponent<UILabel>();
		}
		
		//set the from value
		numberLabel.text = prefix+pFrom.ToString()+suffix;
		
		//stop timer and create a new one
		if(countTimer != null) {
			countTimer.Stop();
			countTimer.Dispose();
			countTimer.Close();
		}
		
		pendingText = null;
		countTimer = new Timer(pTime/totalCount*1000);
		countTimer.AutoReset = true;
		countTimer.Elapsed += new ElapsedEventHandler(roll);
		countTimer.Start();
	}
	
	/// <summary>
	/// Roll the bseind the scenes
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='e'>
	/// E.
	/// </param>
	void roll(object sender, System.Timers.ElapsedEventArgs e) {
		counter++;
		
		if(counter < totalCount) {
			fromNumber += delta;
			pendingText = prefix+fromNumber.ToString()+suffix;	
		} else {
			pendingText = prefix+toNumber.ToString()+suffix;
			
			countTimer.Stop();
		}
	}
}
