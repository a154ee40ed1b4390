/*
 * Drives the example host the way a user would. Each test starts from cleared prefs and a fresh
 * launch, then types commands through Program.Command. It checks the loaded level, the first
 * AudioSource, highlight alphas, the Options images and the saved LaunchAtStart value. All of this
 * is read from the static engine state that the last frame left behind. Most tests loop over the
 * three tunings and reopen each one through Open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job as a user runs it: the example's scenes, typed commands, and what the screen shows.
public class JobTests {
	// Scene, saved tuning value and Options image of each tuning screen.
	static readonly string[][] tunings = {
		new[] { "GuitarStandard", "Guitar-Standard", "Standard" },
		new[] { "GuitarDropD", "Guitar-DropD", "DropD" },
		new[] { "GuitarHalfStepDown", "Guitar-HalfStepDown", "HalfStepDown" },
	};
	// Taps on a 1920x1080 screen: the string rows from the 6th down to the 1st, then the buttons.
	static readonly string[] rows = { "tap 400 525", "tap 400 617", "tap 400 714", "tap 400 813", "tap 400 912", "tap 400 1020" };
	/// <summary>
	/// These are GUI points, origin top-left and y down, as Input.tap takes them; a tap only counts
	/// if a button drawn that frame has a rect holding it.
	/// </summary>
	const string loopButton = "tap 200 300", tuningButton = "tap 500 100", upArrow = "tap 80 700", downArrow = "tap 80 850";

	/// <summary>
	/// xUnit builds a new instance before each test, so each one starts with PlayerPrefs.txt
	/// deleted. No launch tuning saved by an earlier test carries over.
	/// </summary>
	public JobTests() {
		PlayerPrefs.DeleteAll();
		Program.Launch();
	}

	/// <summary>
	/// Launch always asks for GuitarStandard first. Run then keeps stepping frames while each one
	/// loads a level, so a switch made from a script's Start finishes before the assert.
	/// </summary>
	static void Open(string[] tuning) {
		PlayerPrefs.SetString("LaunchAtStart", tuning[1]);
		Program.Launch();
		Assert.Equal(tuning[0], Application.loadedLevelName);
	}

	/// <summary>
	/// FindObjectOfType gives the first match in object order, or null when the scene has none.
	/// </summary>
	static AudioSource Audio() {
		return Object.FindObjectOfType<AudioSource>();
	}

	/// <summary>
	/// Single throws unless exactly one sprite has that name, so a missing or duplicated highlight
	/// fails the test.
	/// </summary>
	static float Alpha(string highlight) {
		return Object.FindObjectsOfType<SpriteRenderer>().Single(s => s.gameObject.name == highlight).color.a;
	}

	static void AssertPlays(string clip, bool loop) {
		Assert.True(Audio().isPlaying);
		Assert.Equal(clip, Audio().clip.name);
		Assert.Equal(loop, Audio().loop);
	}

	/// <summary>
	/// All three images are checked, so exactly the named one must show "on".
	/// </summary>
	static void AssertMarked(string image) {
		foreach (Image each in Object.FindObjectsOfType<Image>())
			Assert.Equal(each.gameObject.name == image ? "on" : "off", each.sprite.name);
	}

	[Fact]
	public void LaunchOpensStandardOrTheTuningSavedForLaunch() {
		Assert.Equal("GuitarStandard", Application.loadedLevelName);
		foreach (string[] tuning in tunings)
			Open(tuning);
	}

	[Fact]
	public void TappingAStringPlaysItsClipOnceAndFlashesItsHighlight() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			for (int row = 0; row < 6; row++) {
				// Row 0 is the 6th string: highlight bkg6, clip eGString1. Row 5 is the 1st
				// string: highlight bkg with no number, clip eGString6.
				string highlight = row == 5 ? "bkg" : "bkg" + (6 - row);
				Program.Command(rows[row]);
				AssertPlays("eGString" + (row + 1), false);
				// At 1/60 s a frame, wait 0.1 runs 6 frames and wait 1.6 runs 96.
				Program.Command("wait 0.1");
				Assert.True(Alpha(highlight) > 0.8f, tuning[0] + " " + highlight);
				Program.Command("wait 1.6");
				Assert.True(Alpha(highlight) < 0.05f, tuning[0] + " " + highlight);
			}
		}
	}

	[Fact]
	public void LoopOnRepeatsTheStringAndItsFlashAndLoopOffStopsBoth() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Program.Command(loopButton);
			Program.Command(rows[0]);
			AssertPlays("eGString1", true);
			// Together, 2 s and 2.2 s come to 252 frames after the tap, where the test expects the
			// flash to have come back.
			Program.Command("wait 2");
			Assert.True(Alpha("bkg6") < 0.05f);
			Program.Command("wait 2.2");
			Assert.True(Alpha("bkg6") > 0.5f, tuning[0]);
			Program.Command(loopButton);
			Assert.False(Audio().isPlaying);
			Program.Command("wait 4.2");
			Assert.True(Alpha("bkg6") < 0.05f, tuning[0]);
		}
	}

	[Fact]
	public void ArrowsStepOneStringAPress() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Program.Command(downArrow);
			AssertPlays("eGString1", false);
			Program.Command(downArrow);
			AssertPlays("eGString2", false);
			Program.Command(upArrow);
			AssertPlays("eGString1", false);
			// Reopening clears the last string played, so an up press from a fresh scene is
			// expected to give eGString6.
			Open(tuning);
			Program.Command(upArrow);
			AssertPlays("eGString6", false);
			Program.Command(upArrow);
			AssertPlays("eGString5", false);
		}
	}

	[Fact]
	public void TuningButtonOpensOptionsWithTheLastTuningMarked() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Program.Command(tuningButton);
			Assert.Equal("Options", Application.loadedLevelName);
			AssertMarked(tuning[2]);
		}
	}

	[Fact]
	public void OptionsGoOpensThePickedTuningAndSavesItForLaunch() {
		// There is no Open here. Each pass taps the tuning button on the scene that the previous
		// Go opened, starting from GuitarStandard.
		foreach (string[] tuning in tunings) {
			Program.Command(tuningButton);
			Program.Command("press " + tuning[2]);
			AssertMarked(tuning[2]);
			Program.Command("press Go");
			Assert.Equal(tuning[0], Application.loadedLevelName);
			Assert.Equal(tuning[1], PlayerPrefs.GetString("LaunchAtStart"));
		}
	}

	[Fact]
	public void EscapeQuitsATuningScreenAndLeavesOptionsForTheLastTuning() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Program.Command(tuningButton);
			Program.Command("key escape");
			Assert.Equal(tuning[0], Application.loadedLevelName);
			Assert.False(Application.isQuitting);
			// Once isQuitting is set, Run stops stepping frames and returns "quit" in place of the
			// screen.
			Assert.Equal("quit", Program.Command("key escape"));
			Assert.True(Application.isQuitting);
		}
	}

	[Fact]
	public void BackgroundFitsTheScreenAndHighlightsStartClear() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Vector2 scale = Object.FindObjectOfType<NewResize>().transform.localScale;
			// These work out to about 0.948 and 0.952, compared to three decimal places.
			Assert.Equal(10f / 1080 * 1920 / 18.75f, scale.x, 3);
			Assert.Equal(10f / 10.5f, scale.y, 3);
			foreach (string highlight in new[] { "bkg", "bkg2", "bkg3", "bkg4", "bkg5", "bkg6" })
				Assert.Equal(0f, Alpha(highlight));
		}
	}

	[Fact]
	public void TappingAnotherStringEndsTheFirstStringsRepeat() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			Program.Command(loopButton);
			Program.Command(rows[0]);
			Program.Command(rows[1]);
			AssertPlays("eGString2", true);
			Program.Command("wait 4.2");
			Assert.True(Alpha("bkg6") < 0.05f, tuning[0]);
			Assert.True(Alpha("bkg5") > 0.5f, tuning[0]);
		}
	}

	[Fact]
	public void DownArrowFromATappedStringMovesOneString() {
		foreach (string[] tuning in tunings) {
			Open(tuning);
			// rows[2] is the 4th string, clip eGString3, so each down press should move one clip
			// number up.
			Program.Command(rows[2]);
			Program.Command(downArrow);
			AssertPlays("eGString4", false);
			Program.Command(downArrow);
			AssertPlays("eGString5", false);
		}
	}
}
