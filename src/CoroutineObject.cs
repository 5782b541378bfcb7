/*
 * Lets code without its own MonoBehaviour start Unity coroutines: the first call creates a
 * GameObject carrying this component, and every later call reuses it.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class CoroutineObject : MonoBehaviour
{
	private static CoroutineObject _Install;
	private static CoroutineObject install{
		get
		{
		// Unity's null check also treats a destroyed host as null, so a new host is created after
		// destruction.
		if(_Install==null)
		{
			_Install=new GameObject().AddComponent<CoroutineObject>();
			_Install.name = "CoroutineObject";
		}
		return _Install;
		}
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	


#region Start
	public static Coroutine Start(IEnumerator routine)
	{
		return install.StartCoroutine(routine);
	}

	
#endregion
}
