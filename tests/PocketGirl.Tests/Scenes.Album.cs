using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>UIManager's AlbumSet: tabs, "SetBase" for the three sets, the debug button.</summary>
	public static GameObject AlbumSet()
	{
		GameObject set = Engine.Prefab("AlbumSet");
		AlbumManager album = set.AddComponent<AlbumManager>();
		album.tabStage = Make("tabStage", set.transform, null, typeof(Image));
		album.tabEnding = Make("tabEnding", set.transform, null, typeof(Image));
		album.tabItems = Make("tabItems", set.transform, null, typeof(Image));
		album.stageTabSprite = TabSprites("stage");
		album.endingTabSprite = TabSprites("ending");
		album.itemTabSprite = TabSprites("items");
		Make("SetBase", set.transform);
		Make("btnDebug", set.transform, null, typeof(AlbumDebug));

		AlbumStageSet stage = AlbumPage<AlbumStageSet>("stageBtnBase");
		stage.btnPrev = Make("btnPrev", stage.transform);
		stage.btnNext = Make("btnNext", stage.transform);
		stage.lblAge = Label("lblAge", stage.transform);
		stage.albStageButon = AlbumCard<AlbumButtonStage>();
		AlbumDetail detail = Engine.Prefab("AlbumDetail").AddComponent<AlbumDetail>();
		detail.charaBaseTransform = Make("charaBase", detail.transform).transform;
		detail.btnClose = Make("btnClose", detail.transform, null, typeof(Button));
		detail.btnShare = Make("btnShare", detail.transform, null, typeof(Button));
		detail.btnFaces = new GameObject[4];
		detail.buttons = new Button[4];
		for (int i = 0; i < 4; i++)
		{
			detail.btnFaces[i] = Make("btnFace" + (i + 1), detail.transform, null, typeof(Button));
			detail.buttons[i] = detail.btnFaces[i].GetComponent<Button>();
		}
		stage.stageDetailWindow = detail.gameObject;
		album.stageSetPref = stage.gameObject;

		AlbumEndingSet ending = AlbumPage<AlbumEndingSet>("endingBtnBase");
		ending.btnPrev = Make("btnPrev", ending.transform);
		ending.btnNext = Make("btnNext", ending.transform);
		ending.lblComp = Label("lblComp", ending.transform);
		ending.cardBackSprite = new Sprite { name = "card_back" };
		ending.albEndingButon = AlbumCard<AlbumButtonEnding>();
		AlbumEndingDetail endingDetail = Engine.Prefab("AlbumEndingDetail").AddComponent<AlbumEndingDetail>();
		endingDetail.spriteEnding = Make("spriteEnding", endingDetail.transform, null, typeof(Image)).GetComponent<Image>();
		endingDetail.title = Label("title", endingDetail.transform);
		ending.endingDetailWindow = endingDetail.gameObject;
		album.endingSetPref = ending.gameObject;

		AlbumItemsSet items = AlbumPage<AlbumItemsSet>("itemBtnBase");
		items.itemData = Resources.Load<ItemData>("Data/ItemData");
		items.btnPrev = Make("btnPrev", items.transform);
		items.btnNext = Make("btnNext", items.transform);
		items.lblComp = Label("lblComp", items.transform);
		items.cardBackSprite = ending.cardBackSprite;
		items.albItemButon = AlbumCard<AlbumButtonItem>();
		AlbumItemDetail itemDetail = Engine.Prefab("AlbumItemDetail").AddComponent<AlbumItemDetail>();
		itemDetail.itemImg = Make("itemImg", itemDetail.transform, null, typeof(Image)).GetComponent<Image>();
		itemDetail.nameTxt = Label("nameTxt", itemDetail.transform);
		itemDetail.itemTxt = Label("itemTxt", itemDetail.transform);
		items.itemDetailWindow = itemDetail.gameObject;
		album.itemsSetPref = items.gameObject;
		return set;
	}

	/// <summary>Opens the album from its menu button (or closes it, when open).</summary>
	public static AlbumManager Album()
	{
		UI.Click_Menu4();
		Engine.Run(1f);
		GameObject album = GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW);
		return album ? album.GetComponent<AlbumManager>() : null;
	}

	/// <summary>An album card (stage, ending or item button) on the page shown.</summary>
	public static Image Card(string name) { return GameObject.Find(name).GetComponent<Image>(); }

	static Sprite[] TabSprites(string tab)
	{
		return new[] { new Sprite { name = "tab_" + tab + "_on" }, new Sprite { name = "tab_" + tab + "_off" } };
	}

	/// <summary>A set's prefab: its buttons sit under btnBase, so that they reach the set as parent.parent.</summary>
	static T AlbumPage<T>(string btnBase) where T : Component
	{
		GameObject page = Engine.Prefab(typeof(T).Name);
		Make(btnBase, page.transform);
		return page.AddComponent<T>();
	}

	static GameObject AlbumCard<T>() where T : Component
	{
		GameObject card = Engine.Prefab(typeof(T).Name);
		card.AddComponent<Image>();
		card.AddComponent<Button>();
		card.AddComponent<T>();
		return card;
	}
}
