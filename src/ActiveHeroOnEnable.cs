/*
 * Runs init on the linked HeroStandBy each time this object becomes enabled.
 */
using UnityEngine;

public class ActiveHeroOnEnable : MonoBehaviour {

    public HeroStandBy heroStandby;
    void OnEnable()
    {
        heroStandby.init();
    }
}
