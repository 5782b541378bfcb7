/*
 * Moves an NGUI slider from a start value to a target over a set time. While it moves, the
 * background sprite shows hurtPic, and it returns to normalPic when done. slideTo sets a constant
 * per-second rate, and Update adds it each frame until the time limit, then snaps to the exact
 * target.
 */
using UnityEngine;

public class SliderController : MonoBehaviour {
	public UISprite backgroundSprite;
	public string normalPic;
	public string hurtPic;
	
	public bool isAutoSize = true;
	
	private UISlider slider;
	
	private bool startSliding;
	
	private float timer;
	private float targetValue;
	private float limitTime;
	private float valuePerSec;
	
	public SliderController ()
	{
	}
	
	void Start() {
		slider = GetComponent<UISlider>();
		
		// With isAutoSize on, the slider's full size is taken from the foreground's current scale.
		if(isAutoSize) {
			slider.fullSize = new Vector2(slider.foreground.localScale.x, slider.foreground.localScale.y);
		}
	}

	void Update() {
		if(startSliding) {
			
			timer += Time.deltaTime;
			
			if(timer >= limitTime) {
				startSliding = false;
				
				if(backgroundSprite!= null) {
					backgroundSprite.spriteName = normalPic;
				}
				
				timer = 0;
				slider.sliderValue = targetValue;
			} else {
				slider.sliderValue += valuePerSec*Time.deltaTime;
			}
		}
	}
	
	public void slideTo(float pValue,float pTime, float pStartValue = 0)
	{
		if(slider == null) {
			slider = GetComponent<UISlider>();
		}
		
		slider.sliderValue = pStartValue;

		startSliding = false;
		
		if(backgroundSprite != null) {
			backgroundSprite.spriteName = normalPic;
		}
		
		timer = 0;
		
		targetValue = pValue;
		limitTime = pTime;
		
		valuePerSec = (targetValue-slider.sliderValue)/limitTime;
		
		// Equal start and target values give a zero rate, so nothing slides and the sprite stays
		// normal.
		if(valuePerSec != 0) {
			startSliding = true;
			
			if(backgroundSprite != null) {
				backgroundSprite.spriteName = hurtPic;
			}
		}
	}
	
	public void setToZero() {
		startSliding = false;
		
		if(backgroundSprite != null) {
			backgroundSprite.spriteName = normalPic;
		}
		
		slider.sliderValue = 0;
		
		timer = 0;
	}
}
