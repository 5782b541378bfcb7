/*
 * Shows one skill piece: from a piece ID it looks up the piece, its skill and the player's piece
 * record, then sets the icon, the order sprite and the owned count; click forwards to any
 * clickEvent subscriber.
 */
using UnityEngine;

public class View_MixCell : MonoBehaviour 
{
		public UISprite spritePieceIcon;
	
		public UISprite spritePieceNumber;

		public UILabel labelNumber;

		public event EventWithNoArgs clickEvent;
	
		public void configView_MixCell(int pPieceID)
		{
				PieceData _item=PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype,pPieceID);
				
				SkillData _skillData= SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,_item.skillID);
				
				PlayerPiece _playerPiece = PlayerPieceData.getPlayerPieceByID(GameData.singleTon().playerPieceData, _item.skillID);
			
				spritePieceIcon.atlas= ResourceLoader.loadAtlasByItemType(ItemType.piece);
				
				spritePieceIcon.spriteName=_skillData.iconName+"_Piece";
				
				spritePieceNumber.spriteName="Piece_"+_item.order;
				
				labelNumber.text =PlayerPieceData.getPieceCountByOrder(_playerPiece, _item.order).ToString();
				
		}
	
		public void  click()
		{
				if(clickEvent!=null)clickEvent();
		}
	
		

}
