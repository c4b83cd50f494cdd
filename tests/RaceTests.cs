/*
 * Plays races and checks steering, nitro, gun, health, power-ups, knock-downs, crashes and
 * pausing. Race launches on a fresh record, sets the control mode and clicks play. CalmRoad stops
 * the spawners, so only the objects a test brings itself are on the road. Collect spawns a
 * power-up and steers into it, and SendEnemy wakes a pooled obstacle. The checks read the static
 * run state in Constant, the records and the UI objects.
 */
using System.Linq;
using EndlessRunner;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Play
{
	/// <summary>
	/// The player's health is held by the Enemy component on Player_Car.
	/// </summary>
	static Enemy Health => Car.GetComponent<Enemy>();
	/// <summary>
	/// Count needs an exact name and Active only a prefix, so Active("Obstacle_") finds an obstacle
	/// of any kind; both skip inactive, pooled objects.
	/// </summary>
	static int Count(string name) => UnityEngine.EngineHost.Objects.Count(o => o.name == name && o.activeInHierarchy);
	static GameObject Active(string prefix) => UnityEngine.EngineHost.Objects.FirstOrDefault(o => o.name.StartsWith(prefix) && o.activeInHierarchy);

	/// <summary>
	/// Control 1 is tilt and 0 is the on-screen buttons. It is set after Launch but before play, so
	/// the race reads the chosen mode.
	/// </summary>
	void Race(int control = 1)
	{
		Launch();
		UserRecord.SetControl(control);
		Do("click BtnPlay");
	}

	/// <summary>No more enemy cars come.</summary>
	static void CalmRoad()
	{
		// Cancels the invoked calls on both spawners, so no more obstacles or power-ups arrive on
		// their own.
		Get<ItemSpawner>("ItemSpawner").CancelInvoke();
		PowerSpawner.instance.CancelInvoke();
	}


	/// <summary>Brings a power-up now and drives into it.</summary>
	void Collect(System.Action spawn, string item)
	{
		spawn();
		// Steers into the item's lane, then waits at most 6 s, in 60 steps of 0.1 s, for the
		// pickup to vanish.
		SteerTo(Active(item).transform.position.x);
		for (int i = 0; i < 60 && Active(item) != null; i++) Do("wait 0.1");
	}

	[Fact]
	public void TiltOrHeldArrowsSteerWithinTheRoadWhileTheRoadScrollsAndTheDistanceCounts()
	{
		Race();
		Do("tilt 0.25", "wait 0.5");
		// A quarter tilt for half a second moves the car to between x 2 and 2.2, and a full tilt
		// for two seconds stops it at the road's edge, 4.5.
		Assert.InRange(Car.position.x, 2f, 2.2f);
		Do("tilt 1", "wait 2");
		Assert.Equal(4.5f, Car.position.x);
		Do("tilt 0");
		Assert.True(Get<MeshRenderer>("Road").material.mainTextureOffset.y < 0f);
		// The distance is shown as five digits from its whole part, so 57.8 shows as 00057.
		Assert.Equal(((int)Constant.DISTANCE).ToString("00000"), Text("Distance"));
		Assert.True(Constant.DISTANCE > 50f);
		Assert.True(Active("Tree") != null || Active("Rock") != null || Active("Building") != null);
		Assert.True(Shown("Plane0") || Shown("Plane1"));
		Assert.Equal("RoadGrass", Get<MeshRenderer>("Road").material.name);
		Assert.Equal("SkyDay", Get<Skybox>("Camera0").material.name);

		// This second race uses the buttons; the restart from pause below brings the sand road,
		// Camera1 and the dusk sky.
		Race(0);
		Assert.Equal("RoadGrass", Get<MeshRenderer>("Road").material.name);
		Do("down BtnLeft", "wait 0.1");
		float ramping = Car.position.x;
		Do("wait 0.1");
		// The car's move from 0.1 s to 0.2 s is larger than its whole move in the first 0.1 s, so
		// speed builds while the button is held.
		Assert.True(Mathf.Abs(Car.position.x - ramping) > Mathf.Abs(ramping));
		Do("wait 2", "up BtnLeft");
		Assert.Equal(-4.5f, Car.position.x);
		Do("click BtnPause", "click BtnReStart");
		Assert.Equal("RoadSand", Get<MeshRenderer>("Road").material.name);
		Assert.True(Shown("Camera1") && !Shown("Camera0"));
		Assert.Equal("SkyDusk", Get<Skybox>("Camera1").material.name);
	}

	[Fact]
	public void HeldNitroSpeedsTheRoadAndDrainsItsMeterWhichThePickupRefills()
	{
		Race();
		CalmRoad();
		float before = Constant.DISTANCE;
		Do("down BtnNitro", "wait 1");
		Assert.True(Constant.isNitroOn);
		Assert.Equal("BtnPressed", Get<Image>("BtnNitro").sprite.name);
		// Over one second the distance grows by ScrollNitroSpeed, within 10 percent, so the
		// distance counts at nitro speed per second.
		Assert.InRange(Constant.DISTANCE - before, Constant.ScrollNitroSpeed * 0.9f, Constant.ScrollNitroSpeed * 1.1f);
		// One second drains about a fifth of the meter, so a full meter lasts about five seconds,
		// and the 5.5 s hold below empties it.
		Assert.InRange(Get<Image>("NitroMeter").fillAmount, 0.7f, 0.85f);
		Do("up BtnNitro", "wait 0.5");
		Assert.False(Constant.isNitroOn);
		Assert.Equal("BtnReleased", Get<Image>("BtnNitro").sprite.name);
		Collect(PowerSpawner.instance.InitNitro, "Item_Nitro");
		Assert.Equal(1f, Get<Image>("NitroMeter").fillAmount);

		// An empty meter gives no more nitro.
		Do("down BtnNitro", "wait 5.5");
		Assert.False(Constant.isNitroOn);
		Assert.Equal(0f, Get<Image>("NitroMeter").fillAmount);
	}

	[Fact]
	public void HeldFireShootsWhileTheGunMeterLastsAndTheMeterRefills()
	{
		Race();
		Do("down BtnFire", "wait 1");
		// One second of firing drains about a fifth of the gun meter. The two seconds released
		// below win back about a tenth, which is roughly 0.05 a second.
		Assert.True(Active("PLAYER_BULLET") != null);
		Assert.Equal("BtnPressed", Get<Image>("BtnFire").sprite.name);
		Assert.InRange(Get<Image>("GunMeter").fillAmount, 0.75f, 0.85f);
		Do("up BtnFire", "wait 2");
		Assert.InRange(Get<Image>("GunMeter").fillAmount, 0.85f, 0.95f);
		Do("down BtnFire", "wait 5");
		Assert.False(Constant.isGunOn);
		// The button stays held through both waits, so the meter stays at 0 after the gun stops,
		// and by then the bullets have left.
		Do("wait 5.1");
		Assert.Null(Active("PLAYER_BULLET"));
		Assert.Equal(0f, Get<Image>("GunMeter").fillAmount);
	}

	[Fact]
	public void PlayerBulletsKnockDownAnEnemyInTheLaneWhoseGunHurtsThePlayer()
	{
		Race();
		Do("down BtnFire", "wait 2.2");
		GameObject enemy = Active("Obstacle_");
		// The first enemy on the road comes in the car's lane, so held fire can reach it.
		Assert.Equal(Car.position.x, enemy.transform.position.x);
		Do("wait 2.6");
		Assert.False(enemy.activeSelf);
		Assert.Equal("0001", Text("KnockDowns"));
		// One knock-down of this obstacle kind scores 5 and shows the five-point banner.
		Assert.Equal("0005", Text("Score"));
		Assert.True(Shown("KnockDownFive"));
		Assert.NotNull(Active("Blast(Clone)"));
		Assert.True(Get<AudioSource>("SfxCarBlast").isPlaying);
		// The enemy's shots before it fell have cost the player health.
		Assert.True(Health.GetHealth() < Health.GetIntialHealth());
		Assert.True(Get<Image>("HealthMeter").fillAmount < 1f);
	}

	[Fact]
	public void HealthMeterTurnsYellowUnderHalfAndRedUnderAQuarterWhereTheCarBlinks()
	{
		Race();
		// With full health at 100, 51 damage leaves 49, under half, which shows yellow. Another 25
		// leaves 24, under a quarter, which shows red and starts the blink.
		Health.DamagEnemy(51);
		Assert.Equal(Color.yellow, Get<Image>("HealthMeter").color);
		Health.DamagEnemy(25);
		Assert.Equal(Color.red, Get<Image>("HealthMeter").color);
		Assert.True(Shown("RedBlink"));
		Do("wait 0.1");
		bool seen = Get<MeshRenderer>("Player_Car").enabled;
		Do("wait 0.2");
		// The car's renderer must flip between 0.1 s and 0.3 s, which shows the blink.
		Assert.NotEqual(seen, Get<MeshRenderer>("Player_Car").enabled);
		Assert.Equal(5f, PowerSpawner.instance.DELAY_HEALTH);
		Assert.Equal(30f, PowerSpawner.instance.DELAY_SHIELD);
		Do("wait 5");
		// The low health brings a health item within its 5 s delay.
		Assert.NotNull(Active("Item_Health"));
	}

	[Fact]
	public void HealthPickupAddsTenUpToFullHealth()
	{
		Race();
		CalmRoad();
		// 80 damage leaves 20, and one pickup adds 10 for 30, a 0.3 meter. Healing 65 then gives
		// 95, and the next pickup stops at 100, not 105.
		Health.DamagEnemy(80);
		Collect(PowerSpawner.instance.InitHealth, "Item_Health");
		Assert.Equal(30f, Health.GetHealth());
		Assert.Equal(0.3f, Get<Image>("HealthMeter").fillAmount);
		Health.DamagEnemy(-65);
		Collect(PowerSpawner.instance.InitHealth, "Item_Health");
		Assert.Equal(100f, Health.GetHealth());
		// Above a quarter of full health the red blink is gone.
		Assert.False(Shown("RedBlink"));
	}

	[Fact]
	public void ShieldTakesOneObstacleHit()
	{
		Race();
		Collect(PowerSpawner.instance.InitShield, "Item_Shield");
		Assert.True(Shown("Shield") && Health.isShield);
		GameObject enemy = Active("Obstacle_");
		Assert.Equal(Car.position.x, enemy.transform.position.x);
		// Waits up to 6 s for the obstacle in the car's lane to go inactive; the shield takes the
		// hit, so the run goes on and the shield is spent.
		for (int i = 0; i < 60 && enemy.activeSelf; i++) Do("wait 0.1");
		Assert.False(Constant.FLAG_DEATH);
		Assert.False(Shown("Shield") || Health.isShield);
		// The hit still shakes the camera through the ObstacleHit trigger.
		Assert.Contains("ObstacleHit", Get<Animator>("Camera0").triggers);
	}

	[Fact]
	public void InvisibilityPassesThroughObstaclesForTenSeconds()
	{
		Race();
		Collect(PowerSpawner.instance.InitInvisible, "Item_Invisible");
		Assert.True(Health.isInvisible);
		// Nothing steers, so obstacles in the lane pass through harmlessly for 10 s, and 4 s after
		// the power ends a crash has come.
		Do("wait 4");
		Assert.False(Constant.FLAG_DEATH);
		Do("wait 6");
		Assert.False(Health.isInvisible);
		Do("wait 4");
		Assert.True(Constant.FLAG_DEATH);
	}

	[Fact]
	public void ACrashEndsTheRunWithTheResultAndSavesIt()
	{
		Launch();
		// Coins start 5 short of car 1's price. The run's one knock-down earns the 5, so the coins
		// reach the price exactly and the unlock button shows.
		UserRecord.SetCoin(Constant.carRate[1] - 5);
		Do("click BtnPlay", "down BtnFire", "wait 3", "up BtnFire");
		Crash();
		Assert.False(Shown("Player_Car"));
		Assert.True(Shown("ResultScreen") && Shown("BtnUnLockCar"));
		Assert.Equal(((int)Constant.DISTANCE).ToString(), Text("ResultDistance"));
		Assert.Equal((int)Constant.DISTANCE, UserRecord.GetDistance());
		// On a first run the best equals the run's own distance.
		Assert.Equal(Text("ResultDistance"), Text("ResultBest"));
		Assert.Equal("5", Text("ResultCoins"));
		Assert.Equal(Constant.carRate[1], UserRecord.GetCoin());
		Assert.Equal("1", Text("ResultKnockDowns"));
		Assert.Equal(0f, Get<Image>("HealthMeter").fillAmount);
		Do("click BtnUnLockCar");
		Assert.Equal("Shop", Application.loadedLevelName);
		// The unlock button opens the shop with car 1 at the centre, x 0.
		Assert.Equal(0f, Obj("Car1").transform.position.x);

		Launch();
		UserRecord.SetCoin(0);
		// With RATE_COUNT at 1 the second run's end of this launch brings the rate screen in place
		// of the result screen.
		Constant.RATE_COUNT = 1;
		Do("click BtnPlay");
		Crash();
		// With no coins, no car is affordable and the unlock button stays hidden.
		Assert.False(Shown("BtnUnLockCar"));
		Do("wait 2", "click BtnReplay");
		Assert.False(Constant.FLAG_DEATH);
		Assert.True(Constant.DISTANCE < 1f);
		Crash();
		Do("wait 1.1");
		Assert.True(Shown("RateScreen"));
		Assert.False(Shown("ResultScreen"));
		Do("wait 1");
		// The rate panel's animation is triggered once, a second after the screen shows.
		Assert.Equal(new[] { "RATE" }, Get<Animator>("RatePanel").triggers);
		Do("click BtnRateLater");
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void ARunEndedWithNitroAndFireHeldStopsTheirSoundsAndReleasesTheButtons()
	{
		Race();
		Do("down BtnNitro", "down BtnFire", "wait 0.5");
		// 100 damage ends the run at once while nitro and fire are both held, and both buttons go
		// back to released.
		Health.DamagEnemy(100);
		Assert.Equal("BtnReleased", Get<Image>("BtnNitro").sprite.name);
		Assert.Equal("BtnReleased", Get<Image>("BtnFire").sprite.name);
		Do("wait 2", "click BtnHome", "wait 1");
		Assert.Equal("Home", Application.loadedLevelName);
		// After going home neither the nitro sound nor the gun sound plays on.
		Assert.False(Get<AudioSource>("SfxNitro").isPlaying);
		Assert.False(Get<AudioSource>("SfxBulletFire").isPlaying);
	}

	[Fact]
	public void PauseOrTheAppInTheBackgroundFreezesTheRaceUntilResume()
	{
		Race();
		Do("click BtnPause");
		Assert.True(Shown("PauseScreen"));
		float frozen = Constant.DISTANCE;
		Do("wait 1");
		// At a time scale of 0 the distance does not move while paused.
		Assert.Equal(frozen, Constant.DISTANCE);
		Do("click BtnResume", "wait 1");
		Assert.True(Constant.DISTANCE > frozen);
		// Sending the app to the background and back pauses the race and freezes time.
		Do("background", "foreground");
		Assert.True(Shown("PauseScreen"));
		Assert.Equal(0f, Time.timeScale);
		Do("click BtnResume");
		Assert.False(Shown("PauseScreen"));

		// After the crash, going away doesn't pause.
		Crash();
		Do("background");
		Assert.False(Shown("PauseScreen"));
	}

	static GameObject SendEnemy(string name)
	{
		// Takes the first inactive pooled obstacle of that exact name; First throws if every one
		// is already in play.
		GameObject enemy = UnityEngine.EngineHost.Objects.First(o => o.name == name && !o.activeSelf);
		enemy.SetActive(true);
		enemy.GetComponent<ItemObstacle>().Reset();
		return enemy;
	}

	[Fact]
	public void ASecondKnockDownKeepsItsBannerForThreeSecondsAndAnObstacleOneIsWorthTen()
	{
		Race();
		CalmRoad();
		foreach (string[] kind in new[] { new[] { "Obstacle_0", "KnockDownFive" }, new[] { "Obstacle_1", "KnockDownTen" } })
		{
			// Each kind is knocked down twice, one second apart. Its banner is still up 2.5 s
			// after the second kill and gone by 3.1 s, so the second kill restarts its three
			// seconds.
			SendEnemy(kind[0]).GetComponent<Enemy>().DamagEnemy(100);
			Do("wait 1");
			SendEnemy(kind[0]).GetComponent<Enemy>().DamagEnemy(100);
			Do("wait 2.5");
			Assert.True(Shown(kind[1]));
			Do("wait 0.6");
			Assert.False(Shown(kind[1]));
		}
		// Two knock-downs worth 5 and two worth 10 make 30, over four knock-downs.
		Assert.Equal("0030", Text("Score"));
		Assert.Equal("0004", Text("KnockDowns"));
	}

	[Fact]
	public void HeldFireShootsOneBulletEveryQuarterSecondAndEachCanHit()
	{
		Race();
		CalmRoad();
		Enemy enemy = SendEnemy("Obstacle_0").GetComponent<Enemy>();
		Do("down BtnFire", "wait 0.5", "up BtnFire");
		// Holding fire for half a second gives one shot per quarter second, so three bullets.
		Assert.Equal(3, Count("PLAYER_BULLET"));
		// The released button's input takes a third of a second to fall: one more shot.
		Do("wait 0.5");
		Assert.Equal(4, Count("PLAYER_BULLET"));
		// Every bullet keeps its collider enabled, so each one can still hit.
		Assert.All(UnityEngine.EngineHost.Objects.Where(o => o.name == "PLAYER_BULLET"), b => Assert.True(b.GetComponent<BoxCollider>().enabled));
		Do("wait 2");
		Assert.Equal(20f, enemy.GetHealth());
		Assert.Equal(0, Count("PLAYER_BULLET"));
	}
}
