/*
 * Checks the PC build, which opens on Home_PC and is run by keys and mouse. The tests cover
 * Escape's quit popup, which shows at home, during a race and in the shop. They also cover P for
 * pause and R for restart, which act only in a race. The remaining checks are the arrow buttons
 * that steer in place of tilt, and how the shop camera and scenery fit screens of 16:9, 5:4 and
 * 4:3.
 */
using EndlessRunner;
using UnityEngine;
using Xunit;

public class PcTests : Play
{
	[Fact]
	public void KeysPauseRestartReplayAndOpenTheExitPopupEverywhere()
	{
		Launch(pc: true);
		Assert.Equal("Home_PC", Application.loadedLevelName);
		Do("key Escape");
		Assert.True(Shown("QuitPopup"));
		Do("click BtnNo");
		Assert.False(Shown("QuitPopup"));

		Do("click BtnPlay", "wait 2.5");
		Assert.True(Shown("PcHelpLeftIcon") && Shown("PcHelpRightIcon"));
		Do("key P");
		Assert.True(Shown("PauseScreen"));
		// A second P at once leaves the pause up, and the P sent after a half second wait lifts
		// it, so the two presses must be spaced.
		Do("key P");
		Assert.True(Shown("PauseScreen"));
		Do("wait 0.5", "key P");
		Assert.False(Shown("PauseScreen"));
		Assert.Equal(1f, Time.timeScale);

		Do("wait 1", "key P", "wait 0.5", "key R");
		Assert.False(Shown("PauseScreen"));
		// R restarts the run, which resets the distance to nearly zero.
		Assert.True(Constant.DISTANCE < 1f);

		Do("key Escape");
		Assert.True(Shown("QuitPopup"));
		// The quit popup freezes the race by setting the time scale to 0.
		Assert.Equal(0f, Time.timeScale);
		Do("click BtnNo");
		// Declining the popup during a race ends at Home_PC.
		Assert.Equal("Home_PC", Application.loadedLevelName);

		Do("click BtnPlay");
		Crash();
		// After a crash, R starts a new run in the race scene, and the death flag is cleared.
		Do("wait 1", "key R");
		Assert.False(Constant.FLAG_DEATH);
		Assert.Equal("MainGame", Application.loadedLevelName);

		Do("key Escape", "click BtnNo", "click BtnShop", "key Escape");
		Assert.True(Shown("QuitPopup"));
		// Yes quits, so Do returns false and the host prints the quit line.
		Assert.False(Do("click BtnYes"));
		Assert.Contains("the game quits", output.ToString());
	}

	[Fact]
	public void PAndRAreRaceKeysThatDoNothingAtHomeOrInTheShop()
	{
		Launch(pc: true);
		Do("key P", "click BtnPlay", "key Escape", "click BtnNo", "key P", "click BtnShop", "click BtnRight", "wait 1");
		// Car 1 reaching x 0 shows that the earlier P presses, at home and in the shop, left the
		// shop's right button working.
		Assert.Equal(0f, Obj("Car1").transform.position.x);
		Do("click BtnBack", "click BtnPlay");
		Crash();
		// R at home and R in the shop do nothing: the shop stays loaded.
		Do("click BtnHome", "wait 1", "key R", "click BtnShop", "key R");
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowButtonsSteerInPcModeWithTheDefaultControl()
	{
		Launch(pc: true);
		Assert.Equal(1, UserRecord.GetControl());
		Do("click BtnPlay");
		Assert.True(Shown("ArrowLeftIcon"));
		// With the default tilt control the PC race shows arrows and ignores tilt, so the car
		// stays at x 0.
		Do("tilt 0.5", "wait 0.5");
		Assert.Equal(0f, Car.position.x);
		Do("down BtnRight", "wait 1", "up BtnRight");
		Assert.True(Car.position.x > 2f);
	}

	[Fact]
	public void ShopTakesTheMouseAndFitsFourThreeAndFiveFourScreens()
	{
		foreach (int[] screen in new[] { new[] { 1280, 1024 }, new[] { 1280, 720 }, new[] { 1024, 768 } })
		{
			Launch(true, screen[0], screen[1]);
			UserRecord.SetCoin(Constant.carRate[1]);
			Do("click BtnShop");
			// Only the 1280x720 screen, at 16:9, keeps the base size. The 5:4 and 4:3 screens get
			// camera size 6, background scale 1.2 and the light at 4.05.
			bool fitted = screen[1] != 720;
			Assert.Equal(fitted ? 6f : 5f, Get<Camera>("ShopCamera").orthographicSize);
			Assert.Equal(fitted ? 1.2f : 1f, Obj("Background").transform.localScale.x);
			Assert.Equal(fitted ? 4.05f : 3.05f, Obj("Light").transform.position.y);
		}
		// The loop's last launch was 1024x768. A mouse drag leftward from x 900 to x 500 brings
		// car 1 to x 0, then a tap on BuyBtn's screen point buys car 1 for exactly its price.
		Do("drag 900 300 500 300", "wait 1");
		Assert.Equal(0f, Obj("Car1").transform.position.x);
		Do(TouchOn(EndlessRunner.Host.Game.Find("BuyBtn")));
		Assert.Equal(0, UserRecord.GetCarLock(1));
	}
}
