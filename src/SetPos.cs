/*
 * Places a preset arrangement of objects at Awake, chosen by Type from 1 to 5, by setting world
 * positions and some rotations about the Y axis. Any other Type leaves every object untouched.
 */
using UnityEngine;

public class SetPos : MonoBehaviour {
    public int Type;
    public GameObject[] Obj_1;

	void Awake () {
        // Obj_1 must hold at least as many entries as the chosen case uses: 1, 2, 4, 6 or 8 for
        // Types 1 to 5.
        switch (Type)
        {
            case 1:
                Obj_1[0].transform.position = new Vector3(0.54f, -2.84f, -4.03f);
                break;
            case 2:
                Obj_1[0].transform.position = new Vector3(-0.75f, -2.83f, -4.03f);
                Obj_1[1].transform.position = new Vector3(0.95f, -2.77f, -2.47f);
                break;
            // From Type 3 on, only entries from index 2 upward get a rotation; entries 0 and 1
            // keep whatever rotation they already had.
            case 3:
                Obj_1[0].transform.position = new Vector3(-1.45f, -2.89f, -3.34f);
                Obj_1[1].transform.position = new Vector3(-0.07f, -2.71f, -1.61f);
                Obj_1[2].transform.position = new Vector3(1.27f, -2.86f, -3.15f);
                Obj_1[2].transform.rotation = Quaternion.Euler(0, 193, 0);
                Obj_1[3].transform.position = new Vector3(3.49f, -2.78f, -1.03f);
                Obj_1[3].transform.rotation = Quaternion.Euler(0, 209.5f, 0);
                break;
            // Type 4 fills six slots and turns entries 2 to 5. Type 5 below fills eight and turns
            // entries 2 to 7.
            case 4:
                Obj_1[0].transform.position = new Vector3(-0.018f, -2.9f, -3.77f);
                Obj_1[1].transform.position = new Vector3(0.73f, -1.85f, -1.16f);
                Obj_1[2].transform.position = new Vector3(1.84f, -2.98f, -3.83f);
                Obj_1[3].transform.position = new Vector3(3.67f, -1.96f, -1.271f);
                Obj_1[4].transform.position = new Vector3(-2.22f, -3.06f, -3.48f);
                Obj_1[5].transform.position = new Vector3(-1.77f, -2.1f, -1.12f);
                Obj_1[2].transform.rotation = Quaternion.Euler(0, 201.21f, 0);
                Obj_1[3].transform.rotation = Quaternion.Euler(0, 202.74f, 0);
                Obj_1[4].transform.rotation = Quaternion.Euler(0, 162.6f, 0);
                Obj_1[5].transform.rotation = Quaternion.Euler(0, 174.37f, 0);
                break;
            case 5:
                Obj_1[0].transform.position = new Vector3(-0.95f, -3.02f, -4.61f);
                Obj_1[1].transform.position = new Vector3(-0.51f, -2.24f, -1.64f);
                Obj_1[2].transform.position = new Vector3(0.36f, -2.76f, -3.6f);
                Obj_1[3].transform.position = new Vector3(1.79f, -2.13f, -0.063f);
                Obj_1[4].transform.position = new Vector3(-3.01f, -3.07f, -3.32f);
                Obj_1[5].transform.position = new Vector3(-2.66f, -2.27f, -0.1f);
                Obj_1[6].transform.position = new Vector3(2.25f, -2.59f, -3.4f);
                Obj_1[7].transform.position = new Vector3(4.51f, -1.95f, 0.032f);
                Obj_1[2].transform.rotation = Quaternion.Euler(0, 185.75f, 0);
                Obj_1[3].transform.rotation = Quaternion.Euler(0, 196.37f, 0);
                Obj_1[4].transform.rotation = Quaternion.Euler(0, 158.42f, 0);
                Obj_1[5].transform.rotation = Quaternion.Euler(0, 172.48f, 0);
                Obj_1[6].transform.rotation = Quaternion.Euler(0, 197.49f, 0);
                Obj_1[7].transform.rotation = Quaternion.Euler(0, 205.02f, 0);
                break;
        }
	}
	
	
}
