/*
 * Lets the player pick a consumable quantity and reports it on confirm. initTipShopCountView must
 * run first to set price and cap. Button deltas through modifyNum and typed text through
 * limitInput or OnSubmit then change the shared count, and each ends in refresh to rewrite the
 * input and colored total.
 */
using UnityEngine;


/// <summary>
/// used to show count view, to choose count
/// give  back count to out side
/// </summary>
public class TipShopCountView : BaseView {

  

    public UISprite spriteIcon;


    public UIInput numberInput;


    public UILabel labelTotalPrice;

    public event EventWithInt sureEvent;

    int singlePrice;

    int maxCount;
    int count = 1;
    public void initTipShopCountView(string pIconName,int pSinglePrice,int pMaxCount = 1000)
    {
        transform.localPosition = new Vector3(0,0,-3000);
        spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.consumeItem);
        spriteIcon.spriteName = pIconName;
        singlePrice = pSinglePrice;
        maxCount = pMaxCount;
        refresh();
    }

       void refresh()
    {
        
        numberInput.text = count.ToString();
        int totalPrice = singlePrice * count;
        // Yellow when current gold covers the total, red otherwise; price 30 with count 4 needs
        // 120 gold.
        string color = GameData.singleTon().playerData.gold >= totalPrice ? "[FFFF00]" : "[FF0000]";
        labelTotalPrice.text = Localization.instance.Get("Shop_TotalPrice") + color+ totalPrice;
    }

    void modifyNum(string pNumStr)
    {
        int num = int.Parse(pNumStr);
        count += num;

        // Keeps count within 1..maxCount; count 998 plus 5 with a cap of 1000 gives 1000.
        if (count <= 1)
        {
            count = 1;
        }
        else if (count >= maxCount)
        {
            count = maxCount;
        }
	
        refresh();
    }



    void sure()
    {
        // A count of 0, as left by a failed TryParse, fires no event, but the view still closes.
        if (count != 0 && sureEvent != null)
            sureEvent(count);
        closeView();
    }

    void limitInput()
    {
        if (numberInput.text.Length <= 0)
        {
            count = 1;
            refresh();
            return;
        }

        // A trailing non-digit resets count to 1 instead of parsing.
        char lastChar = numberInput.text.ToCharArray()[numberInput.text.Length - 1];
        if (lastChar > '9' || lastChar < '0')
        {
            count = 1;
            refresh();
            return;
        }

        int.TryParse(numberInput.text,out count);
        if (count >= maxCount)
        {
            count = maxCount;
        }
        else if (count < 1)
        {
            count = 1;
        }
        refresh();
    }

    void OnSubmit()
    {
		int.TryParse (numberInput.text, out count); 
        refresh();
    }
}
