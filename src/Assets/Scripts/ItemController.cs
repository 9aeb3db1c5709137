/*
 * Keeps the bag of owned items, stored in the GameData component on the same object, and looks up
 * rows of the item table. The capacity checks compare GameData.itemList against maxCarry.
 * LootItemToBag numbers each new item and flags its code as collected. The lookups search either
 * the owned list or the table's first sheet. Start must have set gameData before any public method
 * is used.
 */
using UnityEngine;
using System.Collections;

public class ItemController : MonoBehaviour {

		public ItemData itemData;
		ArrayList itemAry;
		GameData gameData;

		void Start(){
				gameData = GetComponent<GameData> ();
		}

		public int GetItemCountInBag(){
				RenewNowItem ();
				return gameData.itemList.Count;
		}

		/**
		* 最新のアイテム情報更新
		*/
		void RenewNowItem(){
				itemAry = gameObject.GetComponent<GameData>().itemList;
		}

		/**
		* アイテムの所持数チェック
		*/
		public bool IsItemMax(){
				// Returns true while the bag still has room: with maxCarry 20, 19 items gives true
				// and 20 gives false.
				if(GetItemCountInBag() >= gameData.maxCarry){
						return false;
				}else{
						return true;
				}
		}

		/**
		* アイテムをバコウンに入れれるかの判定
		*/
		public bool IsLootItemToBag(int itemCount){
				// The loot fits only if the total stays within maxCarry; with 18 held and maxCarry
				// 20, 2 more pass and 3 fail.
				if(GetItemCountInBag() + itemCount > gameData.maxCarry){
						return false;
				}else{
						return true;
				}
		}

		/**
		* アイテムをバコウンに入れる
		*/
		public void LootItemToBag(SaveData.MyItemData item){
				itemAry = gameObject.GetComponent<GameData>().itemList;

				// The counter is bumped before it is used, so a stored 41 becomes 42 and the item
				// gets 42.
				gameData.uniqueItemNo ++;
				item.itemNo = gameData.uniqueItemNo;
				itemAry.Add(item);

				// item_cd is one-based, so code 1 flags index 0 of the collection array.
				if(gameData.itemCompAry[item.itemDetail.item_cd -1] == false){
						gameData.itemCompAry[item.itemDetail.item_cd -1] = true;
				}
		}

		/**
		* ステージ別アイテム取得（クエスト用）
		*/
		public SaveData.MyItemData GetItemForAdventure(int girlStage, int objectiveType){
				ArrayList itemAry = new ArrayList ();

				foreach( ItemData.Param w in itemData.sheets[ 0 ].list ){
						// Type 0 draws from every item whose drop stage is at or below the girl's
						// stage; any other type draws only from items of exactly that stage.
						if(objectiveType == 0){	//逸品
								if (w.drop_stage <= girlStage) {
										SaveData.MyItemData myitem = new SaveData.MyItemData ();
										myitem.itemDetail = w;
				
										itemAry.Add (myitem);
								}
						}else{
								if (w.drop_stage == girlStage) {
										SaveData.MyItemData myitem = new SaveData.MyItemData ();
										myitem.itemDetail = w;

										itemAry.Add (myitem);
								}
						}
				}
				return itemAry[Random.Range (0, itemAry.Count)] as SaveData.MyItemData;
		}

		/**
		* Icon Get ( ユニークNO )
		*/
		public Sprite GetItemSprite(long no){
				string imgName = string.Empty;

				foreach (SaveData.MyItemData w in gameData.itemList) {
						if(w.itemNo == no){
								imgName = w.itemDetail.icon;
								break;
						}
				}

				return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + imgName);
		}

		/**
		* Icon Get ( Item表のNO )
		*/
		public Sprite GetItemSpriteFromCD(int no){
				string imgName = string.Empty;

				foreach( ItemData.Param w in itemData.sheets[ 0 ].list ){
						if(w.item_cd == no){
								imgName = w.icon;
								break;
						}
				}
				return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + imgName);
		}

		/**
		* アイテム詳細取得
		*/
		public ItemData.Param GetItemData(int itemNo){
				// itemNo is a position in the sheet's list, not a match on item_cd.
				return itemData.sheets[ 0 ].list [itemNo];
		}
}
