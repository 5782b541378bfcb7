/*
 * Tracks one highlighted tab among a row of image buttons and raises chooseEvent with the new
 * index when the selection changes. setInitTab highlights a tab without raising the event, while
 * setChoosedTab goes through the full selection path. setTabNumber shows and centers the first N
 * tabs.
 */
using UnityEngine;

public class TabView : MonoBehaviour {

	public UIImageButton[] tabs;
	public string onImageName;
	public string offImageName;

	public event EventWithInt chooseEvent;

	private bool refresh = false;
	private int currentTab = -1;

	public void setInitTab( int pTab )
	{
		Debugger.print( "set tabview init :: " + pTab );
		currentTab = pTab;
		for( int i=0; i<tabs.Length; i++)
		{
			if( i == currentTab )
			{
				tabs[i].setImageName( onImageName, onImageName );
			}else{
				tabs[i].setImageName( offImageName, offImageName );
			}
		}
	}

	public void setChoosedTab( int pTab, bool pRefresh = false )
	{
		refresh = pRefresh;
		chooseTab( pTab.ToString() );
	}

	public void setTabNumber( int pNumber )
	{
		if( pNumber > tabs.Length )
		{
			UnityEngine.Debug.LogError( "Number is bigger than tab view's length!" );
			return;
		}

		// Tabs sit 180 apart and are centered; for 3 tabs, the positions are -180, 0 and 180.
		int tWidth = -90 * ( pNumber - 1 );
		for( int i=0; i<tabs.Length; i++)
		{
			if( i > pNumber - 1 )
			{
				tabs[i].gameObject.SetActive( false );
			}else{
				tabs[i].gameObject.SetActive( true );
				tabs[i].transform.localPosition = new Vector3( tWidth + 180 * i, 0f, 0f );
			}
		}
	}
	
	void chooseTab( string pTabStr )
	{
		UnityEngine.Debug.LogWarning("chooose tabview init :: "+ pTabStr);
		// Tab 3 is refused with an error while HeroRebirth is 0, before any state changes.
		if (pTabStr == "3") {
			if (GameData.singleTon().HeroRebirth == 0){
				PopViewManager.showError(true, "转身功能未开放", false, false);
				return;
			}
		}
		// Picking the current tab again is ignored unless refresh is set, and refresh is cleared
		// only when a selection completes.
		if ( !refresh && currentTab == int.Parse( pTabStr ) )
		{
			return;
		}

		if( currentTab != -1 )
		{
			tabs[ currentTab ].setImageName( offImageName, offImageName );
		}
		
		currentTab = int.Parse( pTabStr );
		tabs[ currentTab ].setImageName( onImageName, onImageName );

		if( chooseEvent != null )
		{
			chooseEvent( currentTab );
		}

		refresh = false;
	}
}
