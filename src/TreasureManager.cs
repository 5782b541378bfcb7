/*
 * On caravan data, clears previously spawned models and creates one treasure for each caravan,
 * wiring its click to a caravan execute request.
 */
using UnityEngine;

public class TreasureManager : MonoBehaviour {
	
    public Transform treasureContainer;
    public TreasureElement[] treasures;
    void OnEnable()
    {
        GameData.singleTon().registerEvent(CommandName.ActivityCaravanCheckData, treasureDataBack);
    }
    void OnDisable()
    {
        GameData.singleTon().unregisterEvent(CommandName.ActivityCaravanCheckData, treasureDataBack);
    }
    void treasureDataBack()
    {
        foreach (var treasure in treasures)
        {
            Collider col=treasure.GetComponentInChildren<Collider>();
            if (col != null)
            {
                // Destroys the object holding the first collider found under each treasure.
                Destroy(col.gameObject);
            }
        }
        // caravanCount must not exceed the length of the treasures array.
        for (int i = 0; i < GameData.singleTon().activityCaravanCheckData.caravanCount; i++)
        {
            // Removing before adding keeps a single subscription across repeated replies.
            treasures[i].clickEvent -= takeTreasure;
            treasures[i].clickEvent += takeTreasure;
            treasures[i].createOne();
        }
    }
    void takeTreasure(int pIndex)
    {
        ActivityCaravanExecuteDataHandler.requestActivityCaravanExecuteData();
    }
}
