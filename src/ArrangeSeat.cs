/*
 * A per-seat button that shows one of three sub-buttons and raises the matching event with its
 * seat index. setSeatState shows switch for 0, add for 1 and check for 2; any other value leaves
 * the buttons as they were.
 */
using UnityEngine;

public class ArrangeSeat : MonoBehaviour {
	public int index;
	public GameObject switchSeatButton;
	public GameObject addHeroButton;
	public GameObject checkDetailButton;
	
	public event EventWithInt switchEvent;
	public event EventWithInt addEvent;
	public event EventWithInt checkEvent;
	
	public void setSeatState(int pState) {
		if(pState==0) {
			switchSeatButton.SetActive(true);
			addHeroButton.SetActive(false);
			checkDetailButton.SetActive(false);
		} else if(pState==1) {
			switchSeatButton.SetActive(false);
			addHeroButton.SetActive(true);
			checkDetailButton.SetActive(false);
		} else if(pState==2) {
			switchSeatButton.SetActive(false);
			addHeroButton.SetActive(false);
			checkDetailButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each of these raises its event only when something has subscribed.
	/// </summary>
	private void switchSeat() {
		if(switchEvent!=null) {
			switchEvent(index);
		}
	}
	
	private void addHero() {
		if(addEvent!=null) {
			addEvent(index);
		}
	}
	
	private void checkDetail() {
		if(checkEvent!=null) {
			checkEvent(index);
		}
	}
}
