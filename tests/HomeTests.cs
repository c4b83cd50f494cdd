/*
 * Drives the home screen as a player would. Each test launches the game on a fresh record file and
 * plays typed commands such as clicks, slider moves and waits. It then checks the saved records
 * through UserRecord, along with the scene's objects, sounds and printed output. The first test
 * launches twice inside one test object, which keeps one record file, so its second half sees what
 * the first run saved. Launch has to come before any Do, because the commands run on the game that
 * Launch creates.
 */
using EndlessRunner;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : Play
{
	/// <summary>
	/// Looks up the AudioSource on the object with that track's name; Obj reaches the object even
	/// when it is not shown.
	/// </summary>
	static bool Playing(string track) => Get<AudioSource>(track).isPlaying;

	[Fact]
	public void FirstLaunchWritesDefaultsRecordsLastBetweenRunsTheLogoAnimatesOnceAndOneTrackPlays()
	{
		Launch();
		// The Animator keeps every trigger ever set, so a list of exactly one LOGO_YES shows the
		// intro animation was asked for once.
		Assert.Equal(new[] { "LOGO_YES" }, Get<Animator>("Logo").triggers);
		Assert.Equal(0, UserRecord.GetCarLock(0));
		// A lock value of 0 means owned, so only car 0 is free on a first launch and cars 1 to 8
		// start locked.
		for (int i = 1; i < 9; i++) Assert.Equal(1, UserRecord.GetCarLock(i));
		Assert.Equal(0.3f, UserRecord.GetMusic());
		Assert.Equal(0, UserRecord.GetSound());
		Assert.Equal(1, UserRecord.GetControl());
		Do("wait 5");
		// The XOR demands that exactly one of the two music tracks plays, never both and never
		// neither.
		Assert.True(Playing("Music0") ^ Playing("Music1"));
		Do("click BtnSetting", "slide MusicSlider 0.8", "click BtnSettingClose", "click BtnPlay");
		Crash();
		// The run's distance is cut to an int here, because that whole number is what the relaunch
		// below must find saved as the best.
		int best = (int)Constant.DISTANCE;

		// This launch keeps the same record file, so the best distance and the 0.8 music volume
		// from the run above carry over.
		Launch();
		Assert.Equal(best, UserRecord.GetDistance());
		Assert.Equal(0.8f, Get<Slider>("MusicSlider").value);
		Do("click BtnShop", "click BtnBack");
		// Back from the shop the logo gets only LOGO_NO, so the intro does not replay after the
		// first visit.
		Assert.Equal(new[] { "LOGO_NO" }, Get<Animator>("Logo").triggers);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.True(Playing("Music0") ^ Playing("Music1"));
		Assert.Equal(0.8f, Get<AudioSource>("Music0").volume);
	}

	[Fact]
	public void SettingsPanelSavesTheMusicOnBothTracksAndTogglesTheSound()
	{
		Launch();
		Do("click BtnSetting");
		Assert.True(Shown("SettingPanel"));
		// On a first launch the sound record is 0, meaning on, so this click turns it to 1 and
		// shows the SoundOff sprite.
		Do("slide MusicSlider 0.6", "click BtnSound");
		Assert.Equal(0.6f, UserRecord.GetMusic());
		Assert.Equal(0.6f, Get<AudioSource>("Music0").volume);
		Assert.Equal(0.6f, Get<AudioSource>("Music1").volume);
		Assert.Equal(1, UserRecord.GetSound());
		Assert.Equal("SoundOff", Get<Image>("BtnSound").sprite.name);
		// The tap sound is stopped first, so the check below shows that this click, made while
		// sound is off, starts no tap sound.
		Get<AudioSource>("SfxBtnTap").Stop();
		Do("click BtnSound");
		Assert.False(Get<AudioSource>("SfxBtnTap").isPlaying);
		Assert.Equal("SoundOn", Get<Image>("BtnSound").sprite.name);
		Do("click BtnSettingClose");
		Assert.False(Shown("SettingPanel"));

		// With the panel closed the slider's change is not saved.
		Do("slide MusicSlider 0.1");
		Assert.Equal(0.6f, UserRecord.GetMusic());
	}

	[Fact]
	public void ControlsPanelChoosesTapOrTiltAndMakesTheHintDueAgain()
	{
		Launch();
		// Help is set to 1 first, so the test can see that choosing tap resets it to 0.
		UserRecord.SetHelp(1);
		Do("click BtnInfo");
		Assert.True(Shown("ControlPanel"));
		// The default control is 1, tilt, and the button of the mode already chosen starts
		// disabled.
		Assert.False(Get<Button>("BtnTilt").enabled);
		Do("click BtnTap");
		Assert.Equal(0, UserRecord.GetControl());
		Assert.Equal(0, UserRecord.GetHelp());
		Assert.False(Get<Button>("BtnTap").enabled);
		Assert.True(Get<Button>("BtnTilt").enabled);
		Assert.Equal("TapOn", Get<Image>("BtnTap").sprite.name);
		Do("click BtnTilt", "click BtnControlClose");
		Assert.Equal(1, UserRecord.GetControl());
		Assert.Equal("TiltOn", Get<Image>("BtnTilt").sprite.name);
		Assert.False(Shown("ControlPanel"));
	}

	[Fact]
	public void ShareAndRateNeedAConnection()
	{
		Launch();
		Do("net on", "click BtnShare", "click BtnRate");
		string said = output.ToString();
		// The share intent carries the subject string and the store link, and it is checked as the
		// line the host printed.
		Assert.Contains("android intent started: android.content.Intent setAction(android.intent.action.SEND) setType(text/plain) putExtra(android.intent.extra.SUBJECT, " + Constant.STR_SHARE + ") putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=com.example.racer)", said);
		Assert.Contains("open address: https://play.google.com/store/apps/details?id=com.example.racer", said);

		// Offline, rate shows the toast instead of opening the store.
		Do("net off", "click BtnRate");
		Assert.Equal("No Internet Connection.", Text("ToastText"));
		// The toast is checked 1.5 s after the offline share click and again a second later, when
		// it must be gone.
		Do("wait 1", "click BtnShare", "wait 1.5");
		Assert.True(Shown("ToastPanel"));
		Do("wait 1");
		Assert.False(Shown("ToastPanel"));
		// Only the output written after the online clicks is searched, so this proves the offline
		// rate opened no address.
		Assert.DoesNotContain("open address", output.ToString().Substring(said.Length));
	}

	[Fact]
	public void ShopButtonShowsOneWhenTheNextCarIsAffordable()
	{
		Launch();
		Assert.False(Shown("NotiHolder"));
		// One coin short of car 1's price shows no badge, while the exact price shows a badge with
		// the count 1.
		UserRecord.SetCoin(Constant.carRate[1] - 1);
		Do("click BtnShop", "click BtnBack");
		Assert.False(Shown("NotiHolder"));
		UserRecord.SetCoin(Constant.carRate[1]);
		Do("click BtnShop", "click BtnBack");
		Assert.True(Shown("NotiHolder"));
		Assert.Equal("1", Text("NotiText"));

		// Only the next car counts: once it is owned, the one after must be affordable.
		UserRecord.SetCarLock(1, 0);
		// Car 1 is owned and selected here, and then no badge shows even though the coins still
		// equal car 1's price.
		UserRecord.SetSelectedCar(1);
		Do("click BtnShop", "click BtnBack");
		Assert.False(Shown("NotiHolder"));
	}

	[Fact]
	public void PlayOpensTheRaceAndShopTheShop()
	{
		Launch();
		Do("click BtnShop");
		Assert.Equal("Shop", Application.loadedLevelName);
		Do("click BtnBack");
		Assert.Equal("Home", Application.loadedLevelName);
		Do("click BtnPlay");
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.True(Shown("Player_Car"));
	}

	[Fact]
	public void FrameTimeOverlayAndPulsingTextAndTheBackKeyQuits()
	{
		Launch();
		Do("wait 2", "show");
		// After two seconds of play the overlay reads 16.7 ms, which is 1000 / 60, the length of
		// one frame at 60 fps.
		Assert.Contains("label: 16.7 ms (60 fps)", output.ToString());
		Vector3 first = Obj("TapToPlay").transform.localScale;
		Do("wait 0.5");
		// The x scale must differ at two decimal places after half a second, which proves the text
		// is pulsing and not still.
		Assert.NotEqual(first.x, Obj("TapToPlay").transform.localScale.x, 2);
		// Do returns false once the game has quit, so on a phone the back key at home ends the
		// game without a popup.
		Assert.False(Do("key Escape"));
		Assert.EndsWith("the game quits" + System.Environment.NewLine, output.ToString());
	}
}
