/*
 * Fills one tab of an item display: a message label plus up to four item slots. Each slot shows an
 * atlas icon, a blue outlined count and a yellow name. Setdata shows or hides the slot objects to
 * match the item count and fills each visible slot through Setiocs, which uses chick to choose the
 * atlas for the item's type code.
 */
using UnityEngine;

public class Tabscr : MonoBehaviour {
	public UILabel Tab_msg;
	public GameObject[] Objs;
	public GameObject[] Poss;
    public UILabel[] Nums;
    public UILabel[] Names;

	public void Setdata(ItemsMax _itemmaxs)  {
		Tab_msg.text =_itemmaxs.Msg;
		// Only counts 1 to 4 are handled. A count of 0 or more than 4 matches no case and leaves
		// every slot as it was. Objs, Poss, Nums and Names each need at least four entries.
		switch (_itemmaxs.Itemlist.Count) {
		case 1:
			Objs[0].SetActive(true);
			Setiocs(0,_itemmaxs.Itemlist[0]);
			Objs[1].SetActive(false);
			Objs[2].SetActive(false);
			Objs[3].SetActive(false);
			break;
		case 2:
			Objs[0].SetActive(true);
			Setiocs(0,_itemmaxs.Itemlist[0]);
			Objs[1].SetActive(true);
			Setiocs(1,_itemmaxs.Itemlist[1]);
			Objs[2].SetActive(false);
			Objs[3].SetActive(false);
			break;
		case 3:
			Objs[0].SetActive(true);
			Setiocs(0,_itemmaxs.Itemlist[0]);
			Objs[1].SetActive(true);
			Setiocs(1,_itemmaxs.Itemlist[1]);
			Objs[2].SetActive(true);
			Setiocs(2,_itemmaxs.Itemlist[2]);
			Objs[3].SetActive(false);
			break;	
		case 4:
			Objs[0].SetActive(true);
			Setiocs(0,_itemmaxs.Itemlist[0]);
			Objs[1].SetActive(true);
			Setiocs(1,_itemmaxs.Itemlist[1]);
			Objs[2].SetActive(true);
			Setiocs(2,_itemmaxs.Itemlist[2]);
			Objs[3].SetActive(true);
			Setiocs(3,_itemmaxs.Itemlist[3]);
			break;
		}
	}
	private void Setiocs(int num, Items _item) {
		ItemType _itemType = chick(_item.ItemType);
		// Item_id must be a numeric string, because int.Parse throws otherwise.
		ItemData itemData = ItemPrototype.getItemDataByID (int.Parse (_item.Item_id));
		Poss [num].GetComponent<UISprite> ().atlas = ResourceLoader.loadAtlasByItemType (_itemType);
		Poss [num].GetComponent<UISprite> ().spriteName = itemData.itemIcon;
		
		Nums [num].text = "+" + _item.Item_num ;
		Nums [num].color = Color.blue;
		Nums [num].effectStyle = UILabel.Effect.Outline;
		Nums [num].effectColor = Color.black; 
	
		
        Names[num].text = itemData.itemName;
		Names [num].color = Color.yellow;


	}
	private ItemType chick(int _int) {
		// Codes not listed below, such as 2 or 3, fall back to consumeItem.
		ItemType itemType = ItemType.consumeItem;
		switch(_int) {
            case 1:  return ItemType.fortune;	  
            case 101:     return ItemType.privilege;
            case 4:    return ItemType.skill;
            case 5:    return ItemType.piece;
            case 6:    return ItemType.equipment;
            case 7:    return ItemType.hero;
            case 8:    return ItemType.heroSoul;
		    case 9: return ItemType.consumeItem;	
			
			case 10000: return ItemType.destination;	
			case 10001: return ItemType.merit;	
			case 10002: return ItemType.glory;	
		}
		return itemType;
	}
}
