/*
 * Places a particle effect at its configured offset, scale and yaw, and fades its tint through a
 * TintFader. After excute(), Update grows the scale by scaleSpeed per second for as long as the
 * effect lives.
 */
using UnityEngine;

public class ParticleEffectController : EffectController
{

    public ParticleEffectController()
    {

    }

   void Update()
	  {
        // myTransform is set only in excute(), so the effect doesn't grow before it starts.
        if(myTransform!=null)
		  myTransform.localScale += Vector3.one * scaleSpeed*Time.deltaTime;
	  }

   public override void excute()
	  {
		  base.excute();
          
          myTransform = transform;
          if (autoDestroy)
              Destroy(gameObject, stayTime);
          
          myTransform.localPosition = new Vector3(xOffset,yOffset,zOffset);
          myTransform.localScale = Vector3.one*originalScale;
          myTransform.localRotation = Quaternion.Euler(0,yAngel,0);
        //tintFader;
          GameObject keyObject = GetComponentInChildren<Renderer>().gameObject;
          TintFader fader = keyObject.AddComponent<TintFader>();
          fader.runFading(fadeInTime,fadeOutTime,stayTime);
    }
}
