/*
 * Table cell showing a level and an experience gain, with a selection marker set by setChoosed.
 * Choosing reports the cell's index mIndex through chooseEvent.
 */
using UnityEngine;

public class WineCell : OWTableViewCell
{
    public UILabel labelLevel;
    public UILabel labelEXP;
    public GameObject choosedSign;

    public event EventWithInt chooseEvent;

    public void configWineCell(int pLevel, int pEXP)
    {
        labelLevel.text = "Lv." + pLevel;
        labelEXP.text = "EXP+" + pEXP;
    }

    public void setChoosed(bool pChoosed)
    {
        choosedSign.SetActive(pChoosed);
    }

    private void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(mIndex);
        }
    }
}
