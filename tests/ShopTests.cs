/*
 * Tests the car shop through the Play harness. Each test launches the game, seeds UserRecord
 * coins, locks or selection, drives input with Do commands such as clicks, drags and waits, then
 * checks transforms, sprites, texts and saved records. OpenShop sets coins after Launch and before
 * opening the shop, and the shop then shows that total. Game finds objects through
 * EndlessRunner.Host.Game.
 */
using EndlessRunner;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	static Transform CarObj(int i) => Obj("Car" + i).transform;
	static float Alpha(int i) => Get<MeshRenderer>("Car" + i).material.color.a;
	/// <summary>
	/// The tests treat this object, three levels below the car, as the marker for the centred car.
	/// </summary>
	static bool StarsOn(int i) => CarObj(i).GetChild(0).GetChild(0).GetChild(0).gameObject.activeSelf;

	void OpenShop(int coins)
	{
		Launch();
		UserRecord.SetCoin(coins);
		Do("click BtnShop");
	}

	[Fact]
	public void ButtonsAndSwipesSlideTheCarsAndTheCentredOneStandsOut()
	{
		OpenShop(42);
		// The counter pads to four digits, so 42 shows as "0042".
		Assert.Equal("0042", Text("TotalCoin"));
		Assert.Equal(Vector3.one, CarObj(0).localScale);
		Assert.Equal(0.4f, Alpha(1));
		Assert.True(StarsOn(0));
		Assert.False(Shown("BtnLeft"));

		// One right click plus a second's wait centres car 1 at full scale and opacity, while car
		// 0 shrinks to 0.75.
		Do("click BtnRight", "wait 1");
		Assert.Equal(0f, CarObj(1).position.x);
		Assert.Equal(Vector3.one, CarObj(1).localScale);
		Assert.Equal(1f, Alpha(1));
		Assert.Equal(0.75f, CarObj(0).localScale.x);
		Assert.True(StarsOn(1));
		Assert.False(StarsOn(0));
		Assert.True(Shown("BtnLeft"));

		// Dragging from x 900 to 500 advances one car, and dragging from 500 to 900 goes back one.
		Do("drag 900 300 500 300", "wait 1");
		Assert.Equal(0f, CarObj(2).position.x);
		Do("drag 500 300 900 300", "wait 1");
		Assert.Equal(0f, CarObj(1).position.x);
		// A diagonal swipe is no swipe.
		Do("drag 500 300 900 700", "wait 1");
		Assert.Equal(0f, CarObj(1).position.x);

		// Eight more clicks from car 1 reach car 8, where BtnRight is hidden.
		for (int i = 0; i < 8; i++) Do("click BtnRight", "wait 1");
		Assert.Equal(0f, CarObj(8).position.x);
		Assert.False(Shown("BtnRight"));
	}

	[Fact]
	public void BuyingTheNextCarTakesItsPriceUnlocksAndSelectsIt()
	{
		OpenShop(150);
		Do("click BtnRight", "wait 1");
		Assert.Equal("BtnBuy", Game("BuyBtn").GetComponent<SpriteRenderer>().sprite.name);
		Do(TouchOn(Game("BuyBtn")));
		// 150 coins minus the price of car 1 should leave 50, matching "0050". A lock value of 0
		// marks the car as owned.
		Assert.Equal(150 - Constant.carRate[1], UserRecord.GetCoin());
		Assert.Equal("0050", Text("TotalCoin"));
		Assert.Equal(0, UserRecord.GetCarLock(1));
		Assert.Equal(1, UserRecord.GetSelectedCar());
		Assert.True(Shown("FlyingCoin0"));
		Assert.Equal("SELECTED", CarObj(1).GetComponent<CarInfo>().tempTitle.text);
		Assert.True(Shown("PlayBtn"));
		Do("wait 1");
		// FlyingCoin8 is sampled twice to show that it is still moving, then checked again to show
		// it has hidden.
		Vector3 flying = Obj("FlyingCoin8").transform.position;
		Do("wait 0.1");
		Assert.True(Shown("FlyingCoin8"));
		Assert.NotEqual(flying, Obj("FlyingCoin8").transform.position);
		Do("wait 1");
		Assert.False(Shown("FlyingCoin8"));
	}

	[Fact]
	public void WithoutCoinsEnoughTheNoCoinPopupBlocksInputForFourSeconds()
	{
		OpenShop(50);
		Do("click BtnRight", "wait 1");
		Assert.Equal("BtnBuyNoCoin", Game("BuyBtn").GetComponent<SpriteRenderer>().sprite.name);
		Do(TouchOn(Game("BuyBtn")));
		Assert.True(Shown("NoCoinPopup"));
		Assert.Equal(1, UserRecord.GetCarLock(1));
		Assert.Equal(50, UserRecord.GetCoin());
		// The drag is ignored while the popup shows. After three more seconds, four in all, the
		// popup is gone and the same drag works.
		Do("drag 900 300 500 300", "wait 1");
		Assert.Equal(0f, CarObj(1).position.x);
		Do("wait 3");
		Assert.False(Shown("NoCoinPopup"));
		Do("drag 900 300 500 300", "wait 1");
		Assert.Equal(0f, CarObj(2).position.x);
	}

	[Fact]
	public void SelectingAnOwnedCarAndPlayingRacesWithItsHealthAndSpeed()
	{
		Launch();
		UserRecord.SetCarLock(1, 0);
		Do("click BtnShop", "click BtnRight", "wait 1");
		Do(TouchOn(Game("SelectBtn")));
		Assert.Equal(1, UserRecord.GetSelectedCar());
		Assert.Equal("SELECTED", CarObj(1).GetComponent<CarInfo>().tempTitle.text);
		Assert.Equal("OWNED", CarObj(0).GetComponent<CarInfo>().tempTitle.text);
		Do(TouchOn(Game("PlayBtn")));
		Assert.Equal("MainGame", Application.loadedLevelName);
		// The race car's starting health is carHealth times 100, and the scroll speed becomes
		// carSpeed.
		Assert.Equal(Constant.carHealth[1] * 100, Car.GetComponent<Enemy>().GetIntialHealth());
		Assert.Equal(Constant.carSpeed[1], Constant.ScrollSpeed);
	}

	[Fact]
	public void SelectInTheShopOpenedFromAResultPutsPlayOnTheCentredCar()
	{
		Launch();
		UserRecord.SetCarLock(1, 0);
		UserRecord.SetSelectedCar(1);
		UserRecord.SetCoin(300);
		Do("click BtnPlay");
		Crash();
		Do("click BtnUnLockCar", "click BtnLeft", "wait 1", "click BtnLeft", "wait 1");
		Do(TouchOn(Game("SelectBtn")));
		Assert.Equal(0, UserRecord.GetSelectedCar());
		Assert.Equal(0f, Game("PlayBtn").transform.position.x);
		Assert.True(StarsOn(0));
	}

	// A press that slides off the button before it is released does nothing.
	[Fact]
	public void ReleasingAwayFromTheButtonCancelsIt()
	{
		Launch();
		UserRecord.SetCarLock(1, 0);
		Do("click BtnShop", "click BtnRight", "wait 1");
		Vector2 p = OnScreen(Game("SelectBtn"));
		// Invariant formatting keeps a period as the decimal mark, so the drag command gets the
		// same text in any culture.
		Do(System.FormattableString.Invariant($"drag {p.x} {p.y} {p.x} {p.y + 300}"));
		Assert.Equal(0, UserRecord.GetSelectedCar());
		Assert.Equal("BtnSelect", Game("SelectBtn").GetComponent<SpriteRenderer>().sprite.name);
	}

	static GameObject Game(string name) => EndlessRunner.Host.Game.Find(name);
}
