using UnityEngine;

public class TuiChu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void Cancle()
    {
        GameObject.Destroy(this.gameObject);
    }

    void Sure()
    {
        Application.Quit();
    }
}
