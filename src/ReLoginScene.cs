/*
 * Marks GameData as being in relogin for as long as this object exists. After half a second it
 * flags a relogin and reconnects to the network.
 */
using UnityEngine;
using System.Collections;

public class ReloginScene : MonoBehaviour {

    public GameObject root;
    public UISprite spriteUILoading;

    void  OnEnable()
    {
        GameData.singleTon().isInReloginScene = true;        
    }

    void OnDestroy ()
    {
        GameData.singleTon().isInReloginScene = false;
    }
	
    void Start () 
    {
        PopViewManager.uiRoot = root;
        int aRandom = Random.Range(1, 1000) % 2;
        spriteUILoading.spriteName = aRandom == 1 ? "pic_loading" : "pic_loading";
        StartCoroutine(delayRelogin());
    }

   IEnumerator delayRelogin()
   {
       yield return new WaitForSeconds(0.5f);
       // isReLogin is set before connectNetwork is called, so it is already true when the
       // connection starts.
       GameData.singleTon().isReLogin = true;
       GameData.singleTon().connectNetwork();
   }
}
