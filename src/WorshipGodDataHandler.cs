using UnityEngine;

public class WorshipGodDataHandler : MonoBehaviour 
{
	
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		
	}
}
