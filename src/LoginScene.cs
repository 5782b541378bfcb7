/*
 * Runs the login screen. It sets the popup root and starts the login music, then a coroutine plays
 * the logo, fades the tint and swaps the channel buttons for the server picker. Each choose method
 * stores a distribution channel in the shared GameData and then shows that same server view.
 */
using UnityEngine;
using System.Collections;

public class LoginScene : MonoBehaviour {

   public GameObject root;
   public Animation logoAniCom;
   public TintColorFader fader;
   public GameObject chooseServerView;
   public GameObject buttons;

   void Start () 
   {
       PopViewManager.uiRoot = root;
       GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Login);
       StartCoroutine(delayShowLogo());
   }

   IEnumerator delayShowLogo()
   {
       // Even a zero wait resumes only after Start has returned.
       yield return new WaitForSeconds(0f);
       logoAniCom.Play("LOGO_In");  
       if(fader != null)
       {
           fader.excute(true);
       }
       showChooseServer();
   }

   void choose91()
   {
       GameData.singleTon().gameChannel = GameChannel.Ios91;
       showChooseServer();
   }

   void chooseTB()
   {
        GameData.singleTon().gameChannel = GameChannel.Tongbutui;
        showChooseServer();
   }

   void choosePP()
   {
       GameData.singleTon().gameChannel = GameChannel.PP;
       showChooseServer();
   }

   void chooseKY()
   {
       GameData.singleTon().gameChannel = GameChannel.Kuaiyong;
       showChooseServer();
   }

   void showChooseServer()
   {
       buttons.SetActive(false);
       chooseServerView.SetActive(true);
   }
}
