/*
 * Checks the radar, thunder, rain, short-lived effects, the fish, the attack item's bobbing and
 * screenshots in a simulated scene. Each test calls World.Start for a fresh scene, and most call
 * World.CloseTutorial. World.Run then advances the scene with commands such as "wait", "send",
 * "stick" and "key". The tests read back what was drawn (Host.drawn), what was logged (Host.log)
 * or how objects moved. Blip and Blips pick drawn radar entries by their texture name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// First throws when nothing with that texture was drawn, so calling Blip also fails the test
	/// if the blip is missing.
	/// </summary>
	static Rect Blip (string texture) { return Host.drawn.First (d => d.Value.name == texture).Key; }

	/// <summary>
	/// Counting instead of finding lets a test assert that a blip is absent (0) or appears exactly
	/// once (1).
	/// </summary>
	static int Blips (string texture) { return Host.drawn.Count (d => d.Value.name == texture); }

	[Fact]
	public void RadarDrawsThePlayerPreyAndPlacesByBearing ()
	{
		World.Start ();
		World.CloseTutorial ();

		Assert.Contains ("radar: radarBG", World.Screen ());
		Assert.Equal (1, Blips ("radarPlayerWolf"));
		Assert.Equal (1, Blips ("radar_arrow"));
		Assert.Equal (1, Blips ("sleep"));
		// Mate blips only appear after the radar is told to search, as the next test shows.
		Assert.Equal (0, Blips ("mate"));
		// The deer is straight ahead, the buffalo to the left and the elephant further ahead.
		Assert.True (Blip ("buffalo").x < Blip ("deer").x);
		// A smaller y draws the elephant above the deer on the radar.
		Assert.True (Blip ("elephant").y < Blip ("deer").y);
		// Equal to two decimals, so the deer and the elephant lie on the same bearing.
		Assert.Equal (Blip ("deer").x, Blip ("elephant").x, 2);

		// Beyond radarMaxDistance nothing is drawn.
		GameObject.Find ("Bear").transform.position = new Vector3 (400, 0, 15);
		// The short wait lets the radar redraw with the bear's new position.
		World.Run ("wait 0.1");
		Assert.Equal (0, Blips ("bear"));
	}

	[Fact]
	public void RadarFindsLatePreyAndMatesOnlyAfterASearch ()
	{
		World.Start ();
		World.CloseTutorial ();
		// Waiting first means the deer spawned below arrives after the radar's first look for
		// prey.
		World.Run ("wait 1");
		GameObject late = (GameObject)Object.Instantiate (GameObject.Find ("Deer"), new Vector3 (5, 0, 5), Quaternion.identity);
		// A bare object with the Mate tag is enough to count as a mate once the radar searches.
		new GameObject ("Mate").tag = "Mate";
		World.Run ("wait 0.1");
		// Without a new search, only the deer found at start is shown.
		Assert.Equal (1, Blips ("deer"));
		Assert.Equal (0, Blips ("mate"));

		World.Run ("send Radar setSearchFlag", "wait 0.1");
		Assert.Equal (2, Blips ("deer"));
		Assert.Equal (1, Blips ("mate"));
		// Instantiate gives copies a "(Clone)" suffix, but by now the copy is expected to be
		// called plain "Deer".
		Assert.Equal ("Deer", late.name);

		// Eating a body and switching an animal on make the radar search again.
		late.GetComponent<Type2NPCAnimalController> ().getHit (0, 0);
		late.GetComponent<Type2NPCAnimalController> ().getHit (0, 0);
		// One unit from the body at (5, 0, 5), so eating can reach it.
		GameObject.FindWithTag ("Player").transform.position = new Vector3 (5, 0, 4);
		// The 2 s wait lets the death finish before the player eats, and the eaten body drops the
		// deer count to one.
		World.Run ("wait 2", "send PlayerWolf playerEat", "wait 1.1");
		Assert.Equal (1, Blips ("deer"));
		World.Run ("send Manager ActivateStag", "wait 0.1");
		Assert.Equal (1, Blips ("stag"));
	}

	[Fact]
	public void RadarShowsTheElephantsOwnBlip ()
	{
		// The callback saves the choice before the scene starts, so player 3 is the one loaded.
		World.Start (() => {
			UserPrefs.playerID = 3;
			UserPrefs.Save ();
		});
		World.Run ("wait 0.1");
		Assert.Equal (1, Blips ("radarPlayerMammoth"));
		Assert.Equal (0, Blips ("radarPlayerWolf"));
	}

	[Fact]
	public void ThunderTakesTheLightningPoseAndSoundsEveryFourSeconds ()
	{
		World.Start ();
		World.CloseTutorial ();
		Transform thunder = GameObject.Find ("Thunder").transform;
		// An arbitrary position that the thunder's own pose must overwrite within 0.1 s.
		thunder.position = new Vector3 (1, 2, 3);
		World.Run ("wait 0.1");
		Assert.Equal (new Vector3 (0, 50, 0), thunder.position);
		World.Run ("wait 3");
		Assert.Equal (new Vector3 (10, 50, 10), thunder.position);
		// After 3 s the thunder sits at (10, 50, 10), turned 45 degrees about y.
		Assert.Equal (45, thunder.eulerAngles.y, 1);

		// Counts over the whole log, so each assertion below is cumulative.
		int Thunders () { return Host.log.Count (l => l == "Sound: THUNDERSOUND"); }
		World.Run ("send Thunder setIsThunderActive true", "wait 0.1");
		Assert.Equal (1, Thunders ());
		// A second sound follows 4 s after the first.
		World.Run ("wait 4");
		Assert.Equal (2, Thunders ());
		// Once switched off, no sound comes for 8 s.
		World.Run ("send Thunder setIsThunderActive false", "wait 8");
		Assert.Equal (2, Thunders ());
	}

	[Fact]
	public void RainFollowsThePlayerAtItsOwnHeight ()
	{
		World.Start ();
		World.CloseTutorial ();
		// Moving the stick for 1 s leaves the player off the origin, so the rain's following can
		// be seen.
		World.Run ("stick 0.5 1", "wait 1", "stick 0 0", "wait 0.1");
		Vector3 player = GameObject.FindWithTag ("Player").transform.position;
		// The rain keeps the player's x, uses a fixed height of 20 and sits 3 units ahead in z.
		Assert.Equal (new Vector3 (player.x, 20, player.z + 3), GameObject.Find ("Rain").transform.position);
	}

	[Fact]
	public void ShortLivedEffectsGoAfterTheirTime ()
	{
		World.Start ();
		World.CloseTutorial ();
		GameObject blood = (GameObject)Object.Instantiate (Resources.Load ("BloodSplat"));
		GameObject claw = (GameObject)Object.Instantiate (Resources.Load ("Effects/ClawEffect"));
		GameObject sleep = (GameObject)Object.Instantiate (Resources.Load ("Effects/SleepEffect"));
		World.Run ("wait 0.5");
		// A UnityEngine.Object converts to false once it is destroyed, which is how these checks
		// see removal.
		Assert.True (blood && claw);
		World.Run ("wait 0.2");
		// The blood splat goes between 0.5 and 0.7 s, while the claw effect is still there.
		Assert.False (blood);
		Assert.True (claw);
		World.Run ("wait 0.4");
		// The claw effect goes between 0.7 and 1.1 s.
		Assert.False (claw);
		// The sleep effect's clip calls DestroyEffect after 1 s; it goes a second later.
		World.Run ("wait 0.8");
		Assert.True (sleep);
		World.Run ("wait 0.2");
		Assert.False (sleep);
	}

	[Fact]
	public void FishSwimsBackAndForthAndTheCameraCullsLayers ()
	{
		World.Start ();
		World.CloseTutorial ();
		Transform fish = GameObject.Find ("Fish").transform;
		float start = fish.position.z;
		World.Run ("wait 4.9");
		// At 4.9 s the fish is more than 45 units along z from its start.
		Assert.True (fish.position.z > start + 45);
		World.Run ("wait 5");
		// By 9.9 s it is back within 5 of its start, so a round trip takes about ten seconds.
		Assert.True (fish.position.z < start + 5);

		// Layers 8 to 12 have their own cull distances on the main camera.
		Assert.Equal (new float[] { 100, 350, 40, 200, 100 }, Camera.main.layerCullDistances.Skip (8).Take (5));
	}

	[Fact]
	public void AttackItemBobsBetweenItsHeightsWhenSwitchedOn ()
	{
		World.Start ();
		World.CloseTutorial ();
		Transform item = GameObject.FindWithTag ("AttackBuffItem").transform;
		World.Run ("wait 1");
		Assert.Equal (0.5f, item.position.y, 3);

		item.GetComponent<AttackBuffItemController> ().setSwitch (true);
		// Each extreme starts at the wrong end, so the first sample replaces both.
		float low = 1, high = 0;
		// 500 steps of 0.02 s sample 10 s of movement.
		for (int i = 0; i < 500; i++) {
			World.Run ("wait 0.02");
			low = Mathf.Min (low, item.position.y);
			high = Mathf.Max (high, item.position.y);
		}
		// Once switched on, the item moves between about 0.4 and 1.0 in height.
		Assert.InRange (low, 0.39f, 0.41f);
		Assert.InRange (high, 0.99f, 1.01f);
	}

	[Fact]
	public void KeyKWritesNumberedScreenshots ()
	{
		World.Start ();
		// Each press writes the next numbered file under Application.dataPath/Desktop, so two
		// presses give files 0 and 1.
		World.Run ("key k", "key k", "wait 0.1");
		for (int i = 0; i < 2; i++) {
			byte[] png = File.ReadAllBytes (Application.dataPath + "/Desktop/testscreen-" + i + ".png");
			// The first four bytes are the PNG file signature.
			Assert.Equal (new byte[] { 137, 80, 78, 71 }, png.Take (4));
			// Bytes 16 to 23 are the width and height fields of the PNG header, which fixes the
			// size of the captured image.
			Assert.Equal (new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip (16).Take (8));
		}
	}
}
