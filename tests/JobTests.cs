/*
 * Drives the game through the static Host (scene load, numbered clicks, timed waits, pointer
 * presses) and checks the resulting UI layout, scene objects, audio and skybox. Ui, Place and Sign
 * read state under Canvas/Screen, and StartBattle is the shared load, two clicks and settle
 * sequence. Because the engine state is static, tests run one at a time. Tests that change the
 * culture, console output or TZ restore them in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the example's scene and frames.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Paths are relative to the Screen child of Canvas, so callers leave out that prefix.
	/// </summary>
	internal static Transform Ui(string path)
	{
		return GameObject.Find("Canvas").transform.Find("Screen/" + path);
	}

	/// <summary>
	/// The cast needs a UI element with a RectTransform. The anchored position is the offset from
	/// its anchors, which is what the expected coordinates measure.
	/// </summary>
	internal static Vector2 Place(string path)
	{
		return ((RectTransform)Ui(path)).anchoredPosition;
	}

	internal static Color Sign()
	{
		return Ui("PlayerSign").GetComponent<Image>().color;
	}

	[Fact]
	public void FirstMoveStartsTheBattleAfterTheDropIn()
	{
		StartBattle(31, 0);

		Assert.Equal(0.0f, Place("PlayerSign").x, 0.01f);
		Assert.Equal(Color.blue, Sign());
		Assert.Equal(800.0f, Place("BattlePanel/HintButton").y, 0.01f);
		Assert.Equal(800.0f, Place("BattlePanel/HomeButton").y, 0.01f);
		Transform poles = GameObject.Find("Scene/Poles").transform;
		Assert.Equal(16, poles.childCount);
		for (int i = 0; i < 16; i++)
		{
			Vector3 p = poles.Find("pole_" + i).position;
			// The poles form a 4 by 4 grid spaced 5 apart and centred on the origin at height 6.
			// For example, i = 5 gives x = -7.5 + 5·1 = -2.5 and z = -7.5 + 5·1 = -2.5, while i =
			// 15 gives (7.5, 6, 7.5).
			Assert.Equal((-7.5f + 5.0f * (i % 4), 6.0f, -7.5f + 5.0f * (i / 4)), (p.x, p.y, p.z));
		}
	}

	/// <summary>
	/// The six-second wait lets the drop-in finish, so the positions callers read afterwards are
	/// settled values rather than mid-animation ones.
	/// </summary>
	internal static void StartBattle(int mode, int first)
	{
		Host.Load();
		Host.Click(mode);
		Host.Click(first);
		Host.Wait(6.0f);
	}

	[Theory]
	[InlineData("ja-JP", "* 天 空 の 立 体 4 目 *")]
	[InlineData("en-US", "Tic-Tac-Toe in the Sky")]
	public void TitleIsInTheSystemLanguage(string culture, string title)
	{
		// The culture is saved and restored in finally, so later tests see the original culture
		// even if the assertion fails.
		CultureInfo before = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try
		{
			Host.Load();
			Assert.Equal(title, Ui("TitlePanel/Panel/Text").GetComponent<Text>().text);
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	[Fact]
	public void CanvasFitsTheScreenAt1080Wide()
	{
		Host.Load();
		Vector2 resolution = GameObject.Find("Canvas").GetComponent<CanvasController>().GetScreenResolution();
		Assert.Equal((1080.0f, 1920.0f), (resolution.x, resolution.y));
		Vector2 reference = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
		Assert.Equal((1080.0f, 1920.0f), (reference.x, reference.y));
	}

	[Theory]
	[InlineData(30, 2500.0f, -500.0f)]
	[InlineData(31, -500.0f, 2500.0f)]
	public void ModeButtonsLeaveAndFirstMoveButtonsComeIn(int mode, float oneY, float twoY)
	{
		Host.Load();
		Host.Click(mode);
		Host.Wait(2.0f);
		Assert.Equal(oneY, Place("OnePlayerButton").y, 0.01f);
		Assert.Equal(twoY, Place("TwoPlayerButton").y, 0.01f);
		foreach (string button in new[] { "StartButtonPlayer1", "StartButtonPlayer2", "StartButtonRandom" })
			Assert.Equal(0.0f, Place(button).x, 0.01f);
		Assert.Equal(150.0f, Place("StartReturnButton").y, 0.01f);
	}

	[Fact]
	public void Player2FirstStartsWithPlayer2ToMove()
	{
		StartBattle(31, 1);
		Assert.Equal(0.0f, Place("PlayerSign").x, 0.01f);
		Assert.Equal(Color.red, Sign());
		Assert.Equal(-65.0f, GameObject.Find("Scene").transform.localEulerAngles.y, 0.01f);
	}

	[Fact]
	public void RandomFirstStartsWithTheSideItPicked()
	{
		StartBattle(30, 2);
		// The random button leaves towards the side that CanvasController picked; the turn sign
		// shows the side that SceneController gives the first move.
		bool player1 = Place("StartButtonRandom").x > 0.0f;
		Assert.Equal(player1 ? Color.blue : Color.red, Sign());
		Assert.Equal(0.0f, Place("PlayerSign").x, 0.01f);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		StartBattle(31, 0);
		Image sound = Ui("BattlePanel/SoundButton").GetComponent<Image>();
		Host.Click(21);
		Assert.Equal(0.0f, AudioListener.volume);
		Assert.Equal("volume-off", sound.sprite.name);
		Host.Click(21);
		Assert.Equal(1.0f, AudioListener.volume);
		Assert.Equal("volume-on", sound.sprite.name);
	}

	[Fact]
	public void HomeAndReturnGoBackToTheTitle()
	{
		// Console output is captured so the last logged line can be checked, and the original
		// writer is restored afterwards.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			StartBattle(31, 0);
			Host.Pointer(13.0f, 0.0f, true);
			// The press and release at (-7.5, -7.5) hit the x/z of pole_0 and should leave exactly
			// one piece under Player1Objects.
			Host.Pointer(-7.5f, -7.5f, true);
			Host.Pointer(-7.5f, -7.5f, false);
			Transform pieces = GameObject.Find("Scene/Player1Objects").transform;
			Assert.Equal(1, pieces.childCount);
			Host.Click(20);
			Assert.Equal(0, pieces.childCount);
			Assert.Null(GameObject.Find("Scene/Poles/pole_0"));
			Assert.Null(GameObject.Find("Player1Sphere"));
			// EndsWith checks only the most recent logged line.
			Assert.EndsWith("-> TITLE" + Environment.NewLine, log.ToString());

			Host.Click(31);
			Host.Click(10);
			Host.Wait(2.0f);
			// The second route back must also end with the title line.
			Assert.EndsWith("-> TITLE" + Environment.NewLine, log.ToString());
			Assert.Equal(463.0f, Place("OnePlayerButton").y, 0.01f);
			Assert.Equal(1250.0f, Place("StartButtonPlayer1").x, 0.01f);
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void SkyButtonStepsThroughTheFiveSkiesAndWraps()
	{
		Host.Load();
		// Six clicks cover the five skies and then wrap back to Midday.
		foreach (string sky in new[] { "Midday", "Evening", "Sunset", "Midnight", "Daybreak", "Midday" })
		{
			Host.Click(99);
			Assert.Equal("CloudyCrown_" + sky, RenderSettings.skybox.name);
		}
	}

	[Fact]
	public void EveryLocalHourHasItsSky()
	{
		// There is one entry per local hour: 0–4 Midnight, 5–6 Daybreak, 7–14 Midday, 15–16
		// Evening, 17–18 Sunset and 19–23 Midnight.
		string[] skies = { "Midnight", "Midnight", "Midnight", "Midnight", "Midnight", "Daybreak", "Daybreak",
			"Midday", "Midday", "Midday", "Midday", "Midday", "Midday", "Midday", "Midday",
			"Evening", "Evening", "Sunset", "Sunset", "Midnight", "Midnight", "Midnight", "Midnight", "Midnight" };
		string zone = Environment.GetEnvironmentVariable("TZ");
		try
		{
			// Twenty-four consecutive whole-hour offsets give twenty-four distinct local hours for
			// the same UTC instant.
			for (int offset = -11; offset <= 12; offset++)
			{
				// Etc/GMT-N is N hours east of UTC.
				Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset < 0 ? "+" : "-") + Math.Abs(offset));
				// Without clearing the cache, DateTime.Now would keep using the previously loaded
				// local zone.
				TimeZoneInfo.ClearCachedData();
				// The hour is read before Load, so the expected sky and the game's choice come
				// from the same zone.
				int hour = DateTime.Now.Hour;
				Host.Load();
				Assert.Equal("CloudyCrown_" + skies[hour], RenderSettings.skybox.name);
			}
		}
		finally
		{
			// Restoring a null value removes TZ again if it was unset before the test.
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}
	}

	[Fact]
	public void DraggingTurnsTheViewOnTheTitleAndInBattle()
	{
		Host.Load();
		Host.Pointer(0.0f, 0.0f, true);
		// A drag of (10, 4) turns the scene yaw by -5 and the camera pitch by -2, which is half
		// the pointer delta, negated.
		Host.Pointer(10.0f, 4.0f, true);
		Assert.Equal(-5.0f, GameObject.Find("Scene").transform.localEulerAngles.y, 0.01f);
		Assert.Equal(-2.0f, GameObject.Find("Camera").transform.localEulerAngles.x, 0.01f);
		Host.Pointer(10.0f, 4.0f, false);

		StartBattle(31, 0);
		// Starting a battle can already turn the scene, so the battle check compares changes from
		// the angles read here.
		float y = GameObject.Find("Scene").transform.localEulerAngles.y;
		float x = GameObject.Find("Camera").transform.localEulerAngles.x;
		Host.Pointer(0.0f, 20.0f, true);
		Host.Pointer(10.0f, 24.0f, true);
		Assert.Equal(y - 5.0f, GameObject.Find("Scene").transform.localEulerAngles.y, 0.01f);
		Assert.Equal(x - 2.0f, GameObject.Find("Camera").transform.localEulerAngles.x, 0.01f);
	}
}
