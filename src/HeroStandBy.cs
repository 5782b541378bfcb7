/*
 * Drives a character model on a non-battle screen. init() sets the model and weapon materials with
 * a fixed 0.003 outline and starts the idle clip. actSomething() plays the action clip, and
 * delayRecover returns to idle, with isPlayingAction blocking overlapping requests. randomAction
 * layers a random clip from stateNames on top of the idle, then schedules itself again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroStandBy : MonoBehaviour
{
    public string idleName;
    public string actionName;
    public string[] stateNames;
    AnimationState curAniState;

    List<Renderer> toonRenderers;

    Animation aniCom;

    bool isPlayingAction = false;

    public void init()
    {
        aniCom = GetComponentInChildren<Animation>();

        aniCom.Play(idleName);


        toonRenderers = new List<Renderer>();

        // The object's name must contain "_Model", or Substring throws; this name part picks the
        // body material, except for "LvBu".
        string raceName = gameObject.name.Substring(0, gameObject.name.IndexOf("_Model"));
        foreach (Renderer tRenderer in GetComponentsInChildren<Renderer>())
        {

            if (tRenderer.tag.Equals("WeaponEffect"))
            {
                continue;
            }

            if (tRenderer.name.Equals("shadowObject"))
            {
                continue;
            }
            if (tRenderer.GetComponent<WeaponTrail>() != null)
            {
                continue;
            }

            if (!tRenderer.name.Contains("wuqi"))
            {
                if (!raceName.Equals("LvBu"))
                    tRenderer.material = ResourceLoader.loadCharacterMaterial(raceName);
            }
            else
            {
                if (!raceName.Equals("LvBu"))
                    tRenderer.material = ResourceLoader.loadCharacterMaterial("Weapons");
            }
            // The outline width is set only on materials that have an _Outline property.
            if (tRenderer.material.HasProperty("_Outline"))
            {
                tRenderer.material.SetFloat("_Outline", 0.003f);
            }
            toonRenderers.Add(tRenderer);
        }
    }

    void Update()
    {
    }

    void OnEnable()
    {

    }

	public void actSomething()
	{
		Debugger.print("play animation !!!!");
        // A request made while an action is playing is dropped; delayRecover clears the flag after
        // the clip's length.
        if (isPlayingAction)
        {
            return;
        }
        isPlayingAction = true;
        if(aniCom != null){
            aniCom.CrossFade(actionName);
            float aniTime = aniCom[actionName].length;
            StartCoroutine(delayRecover(aniTime));      
        }
	}
	
	IEnumerator delayRecover(float pDelayTime)
	{
		yield return new WaitForSeconds(pDelayTime);
		aniCom.CrossFade(idleName);
        isPlayingAction = false;
	}

    /// <summary>
    /// After init() this returns the outline renderers; before it, the list is built from every
    /// renderer except shadowObject.
    /// </summary>
    public List<Renderer> getBodies()
    {
        if (toonRenderers == null)
        {
            toonRenderers = new List<Renderer>();
            foreach (Renderer tBody in GetComponentsInChildren<Renderer>())
            {
                if (tBody.name.Equals("shadowObject"))
                {
                    continue;
                }
                toonRenderers.Add(tBody);
            }
        }
        return toonRenderers;
    }

   
    IEnumerator randomAction(float pDelayTime)
    {
        yield return new WaitForSeconds(pDelayTime);
        if (curAniState != null)
        {
            curAniState.enabled = false;
        }
        // Random.Range with integers leaves out the maximum, so with 3 names it draws from 0 to
        // 149, and the result modulo 3 picks each name evenly.
        int tIndex = Random.Range(0, stateNames.Length * 50 ) % stateNames.Length;
        string tStateName = stateNames[tIndex];
        curAniState = aniCom[tStateName];
        // The clip plays once on layer 2 at 0.8x speed, blended additively, so it adds to the idle
        // instead of replacing it.
        curAniState.layer = 2;
        curAniState.blendMode = AnimationBlendMode.Additive;
        curAniState.wrapMode = WrapMode.Once;
        curAniState.speed = 0.8f;
        curAniState.enabled = true;
        curAniState.weight = 1f;
        // The next random clip comes after 8 to 15 whole seconds, because the integer upper bound
        // of 16 is left out.
        StartCoroutine(randomAction(Random.Range(8, 16)));
    }

    
    public void changeLayerTo(int layerIndex)
    {
        gameObject.layer = layerIndex;
        foreach (Transform tChild in transform.GetComponentsInChildren<Transform>())
        {
            tChild.gameObject.layer = layerIndex;
        }
    }
}
