/*
 * Picks the seat transforms for a group size: 1 and 2 have their own arrays, 3 and 4 share the
 * four-seat set, and 5 and 6 share the six-seat set.
 */
using UnityEngine;

public class SeatsManager : MonoBehaviour {

    public Transform[] seatsForOne;
    public Transform[] seatsForTwo;
    public Transform[] seatsForFour;
    public Transform[] seatsForSix;
    public Transform[] seatsForEight;
    public Transform[] getSeatsByHeads(int pHeadNum)
    {
        if (pHeadNum == 1)
        {
            return seatsForOne;
        }
        else if (pHeadNum == 2)
        {
            return seatsForTwo;
        }
        else if (pHeadNum == 3||pHeadNum==4)
        {
            return seatsForFour;
        }
        else if (pHeadNum == 5 || pHeadNum == 6)
        {
            return seatsForSix;
        }
        else
        {
            // Any other count, including 0, negative values and values above 8, falls back to the
            // eight-seat set.
            return seatsForEight;
        }
    }
}
