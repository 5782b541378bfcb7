/*
 * Spawns a carriage on land or a ship on water under this transform and starts it patrolling with
 * this element's offsets and speed; clickTreasure raises clickEvent with index.
 */
using UnityEngine;

public class TreasureElement : MonoBehaviour {

    public int index;
    public event EventWithInt clickEvent;
    public Landform landform;
    public float minOffset = -10;
    public float maxOffset = 10;
    public float speed = 10;
    public void createOne()
    {
        string path = string.Empty;
        if (landform == Landform.land)
        {
            path = "Treasure/treasure_carriage";
        }
        else if (landform == Landform.water)
        {
            path = "Treasure/treasure_ship";
        }

        GameObject animationModel = (GameObject)Instantiate(Resources.Load(path));
        // The model is placed at this element's origin with unit scale before the patrol values
        // are copied onto it.
        animationModel.transform.parent = transform;
        animationModel.transform.localPosition = Vector3.zero;
        animationModel.transform.localScale = Vector3.one;
        PatrolMoving patrolMove = animationModel.GetComponent<PatrolMoving>();
        patrolMove.minOffset = minOffset;
        patrolMove.maxOffset = maxOffset;
        patrolMove.speed = speed;
        patrolMove.startPatrol();
    }
    public void clickTreasure()
    {
        // Nothing happens when no handler is subscribed.
        if (clickEvent != null)
        {
            clickEvent(index);
        }
    }
}
