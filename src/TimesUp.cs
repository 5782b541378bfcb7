using UnityEngine;

public class TimesUp : MonoBehaviour 
{
    public float Timesup;
	// Use this for initialization
	void Start () 
    {
        Destroy(gameObject, Timesup);
    }
}
