using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, each through the scenes of example/ and the host's input.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void TitleScreenShowsTheBestScoreAndSavedSettings()
	{
		// Home reads these saved values while it loads, so they are written before Start. With
		// sound off and vibrate on, the three buttons show sprites 7, 28 and 26. The
		// SoundAndVibrate test expects 6, 27 and 25 once sound is on and vibrate is off.
		PlayerPrefs.SetInt("MafiaRunSound", 0);
		PlayerPrefs.SetInt("hasScoreMonkeyRun", 42);
		Host.Start("Home");
		Assert.Equal(90, Application.targetFrameRate);
		// MafiaRunVibrate was never written and GetInt gives 0 for a missing key, so reading 1
		// here means Home saved a default of 1 itself.
		Assert.Equal(1, PlayerPrefs.GetInt("MafiaRunVibrate"));
		Assert.Equal("42", C<tk2dTextMesh>("textHighScore").text);
		Assert.Equal(new[] { 7, 28, 26 }, new[] { "btnSound", "btnPauseSound", "btnVibrate" }.Select(b => C<tk2dSprite>(b).spriteId));
		// The runner is checked both at load and after 0.9 s, which fixes the moment it appears to
		// that window, not to the first frame.
		Assert.False(O("animTitleRun").renderer.enabled);
		Host.Wait(0.9);
		Assert.True(O("animTitleRun").renderer.enabled);
		Assert.InRange(At("animTitleMafia").y, 0.55f, 0.63f);
		Assert.True(Active("btnPlay") && Active("help") && !Active("textScore"));
	}

	[Fact]
	public void PlayStartsTheRun()
	{
		Play();
		Assert.True(Common.playGame && Active("btnPause") && !Active("btnPlay") && !Active("help"));
		Assert.True(C<AudioSource>("TouchPlay").isPlaying);
		Host.Wait(1.05);
		Assert.False(Active("animTitleRun") || Active("animTitleMafia") || Active("animIconMafia") || Active("tableHighScore"));
		Assert.Equal(-2.21f, At("Player").x, 2);
		Assert.True(At("copOne").x > -6.5f);
		Assert.Equal("3M", C<tk2dTextMesh>("textScore").text);
		Assert.Single(Shown("construction"));
		Assert.Single(Shown("construction_2"));
	}

	[Fact]
	public void SwipesChangeLaneWithinTheFourLanes()
	{
		Play();
		Host.Swipe(false);
		Host.Wait(0.2);
		Assert.Equal(2, Common.lane);
		Assert.Equal(-1.65f, At("Player").y, 2);
		for (int i = 0; i < 3; i++) Host.Swipe(false);
		Assert.Equal(3, Common.lane);
		for (int i = 0; i < 5; i++) Host.Swipe(true);
		Host.Wait(0.5);
		Assert.Equal(0, Common.lane);
		Assert.Equal(0.6f, At("Player").y, 2);
	}

	[Fact]
	public void TapJumpsOnceAllowedAndTurnsOffOtherLanesUntilTheNextSwipe()
	{
		Play();
		Host.Tap();
		Assert.True(Running() && Active("Player/shadown"));
		Host.Wait(1.05);
		GameObject barrier = Shown("construction").Single();
		Host.Swipe(false);
		Host.Wait(0.2);
		C<LoadItem>("item").LoadItemPlay(Common.lane);
		GameObject item = Shown("item").Single();
		Host.Tap();
		Assert.True(C<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("jump"));
		Assert.False(Active("Player/shadown") || barrier.collider2D.enabled || item.collider2D.enabled);
		Host.Wait(0.5);
		Assert.True(Running() && Active("Player/shadown"));
		Host.Swipe(false);
		Assert.True(barrier.collider2D.enabled && item.collider2D.enabled);
	}

	[Fact]
	public void SpawnersSendBarriersInTheRunnersLaneAndAnotherAndTheRoadScrolls()
	{
		Play();
		// Setting isVertical on the city plane takes UV_Scrolling down its vertical branch. That
		// plane's x offset stays 0 while its y goes negative, and the road keeps scrolling on x.
		C<UV_Scrolling>("planeCityOne").isVertical = true;
		Host.Wait(1.05);
		GameObject mine = Shown("construction").Single(), other = Shown("construction_2").Single();
		// Lanes 1 and 2 give y -0.36 and -1.48, which differ from the runner's Scenes.laneY values
		// for the same lanes. After the runner swipes into lane 2, the spawner's next barrier
		// follows it there within a second.
		Assert.Equal(-0.36f, mine.transform.localPosition.y, 2);
		Assert.Equal(1, mine.GetComponent<Construction>().Lane);
		Assert.NotEqual(-0.36f, other.transform.localPosition.y, 2);
		Assert.True(mine.transform.localPosition.x < 6.3f);
		Assert.NotEqual(0, O("planeRoad").renderer.material.mainTextureOffset.x);
		Assert.Equal(0f, O("planeCityOne").renderer.material.mainTextureOffset.x);
		Assert.True(O("planeCityOne").renderer.material.mainTextureOffset.y < 0);
		Host.Swipe(false);
		Host.Wait(1);
		Assert.Equal(2, Shown("construction").Length);
		Assert.Contains(Shown("construction"), b => b.transform.localPosition.y == -1.48f);
	}

	[Fact]
	public void CrashEndsTheRunSavesTheBestAndShowsGameOver()
	{
		Play();
		Host.Wait(2.3);
		Assert.True(Common.die && !Common.playGame);
		Assert.True(C<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("die"));
		Assert.Equal(0, C<Animator>("copOne").speed);
		float cop = At("copOne").x, barrier = Shown("construction")[0].transform.localPosition.x;
		Host.Wait(0.3);
		Assert.Equal(cop, At("copOne").x);
		Assert.Equal(barrier, Shown("construction")[0].transform.localPosition.x);
		Assert.Equal(Common.score, PlayerPrefs.GetInt("hasScoreMonkeyRun"));
		Assert.True(Common.score > 0);
		Host.Wait(0.8);
		Assert.Equal("GameOver", Engine.SceneName);
	}

	[Fact]
	public void SpeedPickupBoostsTheRoadAndGivesThreeSecondsOfImmunity()
	{
		Play();
		Pickup(3);
		Assert.Equal(0.8f, C<UV_Scrolling>("planeRoad").scrollSpeed);
		Assert.False(C<BoxCollider2D>("Player").enabled || Active("item/speed"));
		Assert.True(C<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("nhapnhay"));
		Host.Wait(2.1);
		Assert.False(Common.die);
		Assert.True(Running());
		Host.Wait(1);
		Assert.True(C<BoxCollider2D>("Player").enabled);
		Assert.Equal(0.5f, C<UV_Scrolling>("planeRoad").scrollSpeed);
	}

	[Fact]
	public void CarPickupSmashesBarriersAndMovesBySwipe()
	{
		Play();
		Pickup(7);
		int lane = Common.lane;
		Assert.False(Active("Player"));
		Assert.True(Active("carXeDua"));
		Host.Wait(1);
		Assert.False(Common.die);
		Assert.Contains(Engine.Objects, o => o.name == "no(Clone)");
		Host.Swipe(lane == 3);
		Host.Wait(0.5);
		Assert.NotEqual(lane, Common.lane);
		Assert.Equal(new[] { 0.36f, -0.62f, -1.84f, -3.09f }[Common.lane], At("carXeDua").y, 2);
		Host.Wait(3.7);
		Assert.False(Active("carXeDua"));
		Assert.True(Active("Player"));
		Assert.Equal(Scenes.laneY[Common.lane], At("Player").y, 2);
	}

	[Fact]
	public void ScoreCountsWarnsFromEightyAndSpeedsUpFromAHundred()
	{
		Play();
		Host.Wait(1.05);
		Assert.Equal(3, Common.score);
		Host.Swipe(false);
		Common.score = 80;
		Host.Wait(0.2);
		Assert.True(Active("Player/baodong"));
		Common.score = 99;
		Host.Wait(0.2);
		int score = Common.score;
		Host.Wait(0.5);
		Assert.InRange(Common.score - score, 4, 6);
		Assert.Equal(Common.score + "M", C<tk2dTextMesh>("textScore").text);
		Assert.Equal(1.3f, C<Animator>("Player").speed);
		Assert.Equal(0.7f, C<UV_Scrolling>("planeRoad").scrollSpeed);
	}

	[Fact]
	public void PauseFreezesTheRunResumeGoesOnAndHomeShowsTheTitle()
	{
		Play();
		Host.Wait(0.8);
		Host.Tap("btnPause");
		int score = Common.score;
		float cop = At("copOne").x;
		Assert.True(Active("pause") && !Active("btnPause") && Common.pauseGame && Time.timeScale == 0);
		Assert.False(C<AudioSource>("TouchPlay").isPlaying);
		Host.Wait(1);
		Assert.Equal(score, Common.score);
		Assert.Equal(cop, At("copOne").x);
		Host.Tap("btnResume");
		Assert.True(Common.playGame && Active("btnPause") && !Active("pause") && Time.timeScale == 1);
		Host.Wait(0.5);
		Assert.True(Common.score > score);
		Host.Tap("btnPause");
		Host.Tap("btnHome");
		Assert.True(Active("btnPlay") && !Common.replayGame && !Common.playGame && Time.timeScale == 1);
	}

	[Fact]
	public void SoundAndVibrateTogglesAreShownAndSaved()
	{
		Host.Start("Home");
		Host.Tap("btnSound");
		Assert.False(Common.sound);
		Assert.Equal(0, PlayerPrefs.GetInt("MafiaRunSound"));
		Assert.Equal(7, C<tk2dSprite>("btnSound").spriteId);
		Host.Wait(2);
		Host.Tap("btnPlay");
		Assert.False(C<AudioSource>("TouchPlay").isPlaying);
		Host.Tap("btnPause");
		Host.Tap("btnPauseSound");
		Host.Tap("btnVibrate");
		Assert.True(Common.sound && !Common.vibrate && C<AudioSource>("TouchPlay").isPlaying);
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("MafiaRunSound"), PlayerPrefs.GetInt("MafiaRunVibrate") });
		Host.Tap("btnHome");
		Assert.Equal(new[] { 6, 27, 25 }, new[] { "btnSound", "btnPauseSound", "btnVibrate" }.Select(b => C<tk2dSprite>(b).spriteId));
	}

	[Fact]
	public void HelpOpensAndGoesBackHome()
	{
		Host.Start("Home");
		Host.Tap("help");
		Host.Wait(0.5);
		Assert.Equal("Help", Engine.SceneName);
		Host.Tap("rePlay");
		Host.Wait(0.5);
		Assert.Equal("Home", Engine.SceneName);
		Assert.True(Active("btnPlay"));
	}

	[Fact]
	public void GameOverCountsUpToTheScoreAndReplayStartsARunAtOnce()
	{
		Common.score = 30;
		Host.Start("GameOver");
		Host.Wait(0.05);
		Assert.NotEqual("30M", C<tk2dTextMesh>("textScoreGameOver").text);
		Host.Wait(1);
		Assert.Equal("30M", C<tk2dTextMesh>("textScoreGameOver").text);
		Host.Tap("rePlay");
		Host.Wait(0.5);
		Assert.Equal("Home", Engine.SceneName);
		Assert.True(Common.replayGame && Common.playGame && Active("textScore") && Active("btnPause"));
		Assert.False(Active("btnPlay") || Active("animTitleRun") || Active("btnIconFB"));
		Host.Wait(0.6);
		Assert.Equal(1, Common.score);
	}

	[Fact]
	public void SceneEventsBlinkPauseResumeAndMove()
	{
		Play();
		Host.Wait(0.3);
		GameObject heart = O("dialogConnection");
		heart.SetActive(true);
		heart.AddComponent<Heart>().NhapNhay();
		Assert.False(heart.renderer.enabled);
		C<Cop>("copOne").PauseCop();
		C<LoadItem>("item").LoadItemPlay(Common.lane);
		Host.Wait(0.1);
		C<LoadItem>("item").Pause();
		float cop = At("copOne").x, item = Shown("item")[0].transform.localPosition.x;
		C<Player>("Player").DicreasePosition();
		Host.Wait(0.3);
		Assert.Equal(cop, At("copOne").x);
		Assert.Equal(item, Shown("item")[0].transform.localPosition.x);
		Assert.Equal(-2.71f, At("Player").x, 2);
		Assert.True(heart.renderer.enabled);
		C<Cop>("copOne").ResumeCop();
		C<LoadItem>("item").Resume();
		C<Player>("Player").IncreasePosition();
		Host.Wait(0.3);
		Assert.True(At("copOne").x > cop);
		Assert.True(Shown("item")[0].transform.localPosition.x < item);
		Assert.Equal(-2.21f, At("Player").x, 2);
		CalnorenBase helpers = O("GameManager").AddComponent<CalnorenBase>();
		GameObject copy = helpers.createGameobject(true, new Vector3(1, 2, 0), new Vector3(2, 2, 1), O("no"), O("environment"));
		// The clamp call must bring the requested (9, -9) to (5, -5). MoveTwoPointLocalPosition
		// reaches zero within its 0.5 s.
		Assert.Equal(new Vector3(1, 2, 0), copy.transform.position);
		helpers.MoveCoordinatesLocalPositionClamp(copy, 9, -9, 5, 5, -5, -5);
		Assert.Equal(new Vector3(5, -5, 0), copy.transform.localPosition);
		helpers.MoveTwoPointLocalPosition(copy, Vector3.zero, 0.5f);
		Host.Wait(0.6);
		Assert.Equal(Vector3.zero, copy.transform.localPosition);
		Assert.Equal(new Vector2(1, 1), helpers.ratioScreen());
		helpers.RotateFollowing(copy, helpers.transform.position + new Vector3(1, 0, 0));
		// A z of -0.707 is sin(-45°), the half angle of a -90° turn about z, as
		// Quaternion.AngleAxis(-90, Vector3.forward) gives. So a target 1 unit along +x turns the
		// copy a quarter turn clockwise.
		Assert.Equal(-0.707f, copy.transform.rotation.z, 3);
		// Dodge moves the runner to a lane with nothing on screen, so it survives the next 1.3 s.
		// By then the borrowed dialog object has been deactivated again.
		Dodge();
		Host.Wait(1.3);
		Assert.False(Common.die);
		Assert.False(heart.activeSelf);
	}
}
