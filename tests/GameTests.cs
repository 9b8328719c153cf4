/*
 * Tests that drive the scene through Engine.Frame in fixed 0.02 s steps with held keys, then check
 * the Player's fields, object positions, material textures and offsets, and what Engine.drawn
 * records. Each test gets a freshly loaded scene from the constructor and moves the kid with the
 * Place and Touch helpers. Results are read back through Find, Shown and Cell. Parallel runs are
 * turned off because the tests share static state such as Engine.objects and Physics.gravity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the scene "PlayScreen" as example/ builds it, in frames of 0.02 s with the keys a player holds.
public class GameTests {
	readonly Player kid;
	readonly Transform camera;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a reloaded scene with
	/// the kid found by its "Player" tag.
	/// </summary>
	public GameTests () {
		PlayScreen.Load ();
		kid = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		camera = kid.camera.transform;
	}

	/// <summary>
	/// Each frame is 0.02 s, so 50 frames make one second of play. The keys count as held for every
	/// frame of the call, and passing none releases everything.
	/// </summary>
	static void Play (int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame (0.02f, keys);
		}
	}

	static GameObject Find (string name) {
		// First throws when no object has that name and returns the earliest match when several
		// share it.
		return Engine.objects.First (o => o.name == name);
	}

	static Texture Shown (GameObject o) {
		return o.renderer.material.GetTexture ("_MainTex");
	}

	// The cell of a columns × columns sprite sheet that the texture offset shows, counted from 1 at the top left.
	static int Cell (string name, int columns) {
		Vector2 offset = Find (name).renderer.material.GetTextureOffset ("_MainTex");
		// Worked example with 5 columns and offset (0.2, 0.6): round(1.0) + 1 gives column 2, and
		// round(0.4 × 5) − 1 gives row 1, so the cell is 2 + 5 × 1 = 7. The top row has offset.y =
		// 0.8, which gives row 0.
		return (int) System.Math.Round (offset.x * columns) + 1 + columns * ((int) System.Math.Round ((1 - offset.y) * columns) - 1);
	}

	void Place (float x, float y) {
		// Only the position is set, with z at 0. The rigidbody velocity is left as it was.
		kid.transform.position = new Vector3 (x, y, 0);
	}

	void Touch (string name) {
		kid.transform.position = Find (name).transform.position;
	}

	// One of each colour item, this one selected, then Alt held down.
	void ColourOn (KeyCode item) {
		// The colour stays on only while later Play calls keep passing Alt. A frame without it
		// turns the colour off, and the spent count stops Alt from working again.
		kid.item_r = kid.item_g = kid.item_b = 1;
		Play (1, item);
		Play (1, KeyCode.LeftAlt);
	}

	[Fact]
	public void RightArrowWalksTheKidAndTheCameraFollows () {
		// 100 frames are 2 s, so reaching x 5.6 from the start at x 0 means 2.8 units per second.
		// The camera trails 3 units ahead.
		Play (100, KeyCode.RightArrow);
		Assert.Equal (5.6f, kid.transform.position.x, 3);
		Assert.Equal (kid.transform.position.x + 3, camera.position.x, 3);
	}

	[Fact]
	public void UpArrowJumpsFromTheGroundOnlyAndLandingEndsTheJump () {
		Play (1, KeyCode.UpArrow);
		Assert.True (kid.onAir);
		Play (10);
		float rising = kid.rigidbody.velocity.y;
		// A second UpArrow in the air must add no lift, so velocity keeps falling under gravity.
		// After landing, the kid is back at the starting height of 0.5.
		Play (1, KeyCode.UpArrow);
		Assert.True (kid.rigidbody.velocity.y < rising);
		Play (100);
		Assert.False (kid.onAir);
		Assert.Equal (0.5f, kid.transform.position.y, 3);
	}

	[Fact]
	public void JumpControllerLowersTheJumpWhileNoColourIsOn () {
		// The jump force is 350 with a colour on and 50 without it near x 14. By x 20 it is back
		// to 350.
		ColourOn (KeyCode.Alpha1);
		Place (14, 0.5f);
		Play (2, KeyCode.LeftAlt);
		Assert.Equal (350, kid.jump);
		Play (2);
		Assert.Equal (50, kid.jump);
		Place (20, 0.5f);
		Play (1);
		Assert.Equal (350, kid.jump);
	}

	[Fact]
	public void UnderTheSeaGravityPointsUpAndUpArrowDoesNothing () {
		// The sea zone depends on both x and y. At x 80 gravity flips at y −1 but not at y 1, and
		// at x 120 with y −2.5 it stays normal.
		Place (80, -1);
		Play (1, KeyCode.UpArrow);
		Assert.Equal (9.8f, Physics.gravity.y);
		Assert.False (kid.onAir);
		Place (80, 1);
		Play (1);
		Assert.Equal (-9.8f, Physics.gravity.y);
		Place (120, -2.5f);
		Play (1);
		Assert.Equal (-9.8f, Physics.gravity.y);
	}

	[Fact]
	public void AltWithAColourRepaintsTheBackgroundUntilReleased () {
		kid.item_r = 1;
		Play (1, KeyCode.Alpha1);
		Play (1, KeyCode.LeftAlt);
		Assert.Same (kid.textures[1], Shown (kid.backgrounds[0]));
		Assert.True (kid.isR);
		Assert.Equal (0, kid.item_r);
		Play (1);
		Assert.Same (kid.textures[0], Shown (kid.backgrounds[0]));
		Assert.False (kid.isR);
		Play (1, KeyCode.LeftAlt);
		Assert.Same (kid.textures[0], Shown (kid.backgrounds[0]));
		Assert.False (kid.isR);
	}

	[Fact]
	public void PastTheFirstStretchAltRepaintsTheForegroundToo () {
		// Texture indices follow 4 × level + colour, with 0 for none and 3 for blue. At level 2
		// this gives textures[11] and fore_textures[7] = 4 × 1 + 3. The first frame lets the level
		// update before the colour is chosen.
		Place (64, 0.5f);
		Play (1);
		kid.item_b = 1;
		Play (1, KeyCode.Alpha3);
		Play (1, KeyCode.RightAlt);
		Assert.Same (kid.textures[11], Shown (kid.backgrounds[2]));
		Assert.Same (kid.fore_textures[7], Shown (kid.foregrounds[1]));
		Play (1);
		Assert.Same (kid.textures[8], Shown (kid.backgrounds[2]));
		Assert.Same (kid.fore_textures[4], Shown (kid.foregrounds[1]));
	}

	[Fact]
	public void InsanityDrainsWhileAColourIsOnAndComesBackToAHundred () {
		ColourOn (KeyCode.Alpha2);
		// 50 frames with green on take insanity from 100 to 90, a drain of 10 per second. Without
		// a colour it regains 3 per second and stops exactly at 100.
		Play (50, KeyCode.LeftAlt);
		Assert.Equal (90, kid.insanity, 3);
		Play (1);
		float after = kid.insanity;
		Play (50);
		Assert.Equal (after + 3, kid.insanity, 3);
		kid.insanity = 99.9f;
		Play (5);
		Assert.Equal (100, kid.insanity);
	}

	[Fact]
	public void CrossingEachBorderSetsTheLevelInTheColourOn () {
		ColourOn (KeyCode.Alpha2);
		float[] borders = { 32, 64, 112, 192 };
		for (int level = 1; level <= 4; level++) {
			Place (borders[level - 1], 0.5f);
			Play (1, KeyCode.LeftAlt);
			Assert.Equal (level, kid.level);
			// Green is colour 2, so at level 3 the background is textures[14] and the foreground
			// is fore_textures[10].
			Assert.Same (kid.textures[4 * level + 2], Shown (kid.backgrounds[level]));
			Assert.Same (kid.fore_textures[4 * (level - 1) + 2], Shown (kid.foregrounds[level - 1]));
		}
	}

	[Fact]
	public void CandyHealsAndToysRestoreSanityOneEachUpToAHundred () {
		kid.health = kid.insanity = 10;
		kid.item_candy_normal = kid.item_candy_super = kid.item_toy_low = kid.item_toy_normal = kid.item_toy_super = 1;
		// Traced from 10: normal candy gives 35, super candy gives 70, and a press with none left
		// changes nothing. Toys take insanity 10 → 30 → 60, then up to the cap of 100. The 0.5
		// tolerance leaves room for per-frame recovery.
		Play (1, KeyCode.Alpha4);
		Assert.Equal (35, kid.health);
		Play (1, KeyCode.Alpha5);
		Assert.Equal (70, kid.health);
		Play (1, KeyCode.Alpha4);
		Assert.Equal (70, kid.health);
		Play (1, KeyCode.Alpha6);
		Assert.Equal (30, kid.insanity, 0.5f);
		Play (1, KeyCode.Alpha7);
		Assert.Equal (60, kid.insanity, 0.5f);
		Play (1, KeyCode.Alpha8);
		Play (1, KeyCode.Alpha8);
		Assert.Equal (100, kid.insanity);
		Assert.Equal (new[] { 0, 0, 0, 0, 0 }, new[] { kid.item_candy_normal, kid.item_candy_super, kid.item_toy_low, kid.item_toy_normal, kid.item_toy_super });
		kid.health = 90;
		kid.item_candy_normal = 1;
		Play (1, KeyCode.Alpha4);
		Play (1);
		Assert.Equal (100, kid.health);
	}

	[Fact]
	public void EachPowerUpShowsItsOwnCellFromTheStart () {
		// The power-ups sit on a 4 × 2 grid of quarter-width cells. Ids 1–4 are on the row with y
		// 0.5 and ids 5–8 on the row with y 0, so PowerUp3 is at (0.5, 0.5).
		float[] x = { 0, 0.25f, 0.5f, 0.75f, 0, 0.25f, 0.5f, 0.75f };
		for (int id = 1; id <= 8; id++) {
			Vector2 offset = Find ("PowerUp" + id).renderer.material.GetTextureOffset ("_MainTex");
			Assert.Equal ((x[id - 1], id <= 4 ? 0.5f : 0), (offset.x, offset.y));
		}
	}

	[Fact]
	public void TouchingAPowerUpTakesItUnlessThreeAreHeld () {
		kid.item_r = 3;
		// 3.2 s of walking right passes every power-up. Only PowerUp1 stays in the scene, because
		// red is already at three.
		Play (160, KeyCode.RightArrow);
		Assert.Equal (new[] { 3, 1, 1, 1, 1, 1, 1, 1 }, new[] { kid.item_r, kid.item_g, kid.item_b, kid.item_candy_normal, kid.item_candy_super, kid.item_toy_low, kid.item_toy_normal, kid.item_toy_super });
		Assert.Equal (new[] { "PowerUp1" }, Engine.objects.Where (o => o.GetComponent<PowerUp> () != null).Select (o => o.name));
	}

	[Fact]
	public void EnemiesBelowEightHurtOnceAndAboveSevenHurtWhileTouching () {
		Touch ("Bear");
		// The bear takes 10 once over 10 frames of contact. Under red the spider becomes id 11 and
		// keeps hurting, taking health from 90 to 40 over 50 frames.
		Play (10);
		Assert.Equal (90, kid.health);
		ColourOn (KeyCode.Alpha1);
		Touch ("Spider");
		Play (1, KeyCode.LeftAlt);
		Assert.Equal (11, Find ("Spider").GetComponent<Enemy> ().enemyId);
		Play (50, KeyCode.LeftAlt);
		Assert.Equal (40, kid.health, 3);
	}

	[Fact]
	public void TheBearIdlesAttacksAndTurnsIntoFireSnakeAndRock () {
		Play (3);
		// On the 5-column sheet the bear idles in cells 1–4 and attacks in 5. It shows 9–11 under
		// red, 12 under green and 18 under blue. Moving to x 0 first stops the attack, and each
		// Play (1) releases the previous colour.
		Assert.InRange (Cell ("Bear", 5), 1, 4);
		Touch ("Bear");
		Play (1);
		Assert.Equal (5, Cell ("Bear", 5));
		Place (0, 0.5f);
		ColourOn (KeyCode.Alpha1);
		Assert.InRange (Cell ("Bear", 5), 9, 11);
		Play (1);
		ColourOn (KeyCode.Alpha2);
		Assert.Equal (12, Cell ("Bear", 5));
		Play (1);
		ColourOn (KeyCode.Alpha3);
		Assert.Equal (18, Cell ("Bear", 5));
	}

	[Fact]
	public void SharkRatAndWolfAttackAndTurnIntoAnglerFishesAndSeahorses () {
		string[] names = { "Shark", "Rat", "Wolf" };
		Play (1);
		Assert.All (names, name => Assert.InRange (Cell (name, 5), 1, 4));
		foreach (string name in names) {
			Touch (name);
			Play (1);
			Assert.Equal (5, Cell (name, 5));
		}
		Place (0, 0.5f);
		ColourOn (KeyCode.Alpha1);
		Assert.All (names, name => Assert.Equal (8, Cell (name, 5)));
		// The shark's enemyId is 3 under red, 11 under green, and 3 again after blue is released.
		Assert.Equal (3, Find ("Shark").GetComponent<Enemy> ().enemyId);
		Play (1);
		ColourOn (KeyCode.Alpha2);
		Assert.All (names, name => Assert.InRange (Cell (name, 5), 12, 18));
		Assert.Equal (11, Find ("Shark").GetComponent<Enemy> ().enemyId);
		Play (1);
		ColourOn (KeyCode.Alpha3);
		Assert.All (names, name => Assert.InRange (Cell (name, 5), 19, 21));
		Play (1);
		Assert.Equal (3, Find ("Shark").GetComponent<Enemy> ().enemyId);
	}

	[Fact]
	public void TheSpiderIdlesAttacksAndHoldsStillUnderAColour () {
		Play (1);
		// On the 3-column sheet the spider idles in cells 3–6, attacks in 1, and holds cell 8 with
		// id 11 under green.
		Assert.InRange (Cell ("Spider", 3), 3, 6);
		Touch ("Spider");
		Play (1);
		Assert.Equal (1, Cell ("Spider", 3));
		Place (0, 0.5f);
		ColourOn (KeyCode.Alpha2);
		Assert.Equal (8, Cell ("Spider", 3));
		Assert.Equal (11, Find ("Spider").GetComponent<Enemy> ().enemyId);
		Play (1);
		Assert.Equal (1, Find ("Spider").GetComponent<Enemy> ().enemyId);
	}

	[Fact]
	public void TheHudDrawsTheBarsTheSelectedColourAndTheCounts () {
		Interface_Design hud = kid.camera.GetComponent<Interface_Design> ();
		kid.health = kid.insanity = 50;
		kid.item_r = 2;
		Play (1, KeyCode.Alpha2);
		// At 50 health the bar is 104 wide, and at 50 insanity its bar is about 96.1. The green
		// selection replaces its normal icon, and numbers[1] is the only number texture drawn.
		Assert.Equal (104, Engine.drawn.Single (d => d.texture == hud.health_bar).rect.width, 3);
		Assert.Equal (96.1f, Engine.drawn.Single (d => d.texture == hud.insanity_bar).rect.width, 0.2f);
		Texture[] drawn = Engine.drawn.Select (d => d.texture).ToArray ();
		Assert.Contains (hud.selected_green, drawn);
		Assert.DoesNotContain (hud.normal_green, drawn);
		Assert.Equal (new[] { hud.numbers[1] }, drawn.Where (hud.numbers.Contains));
		kid.health = -5;
		Play (1);
		// A negative health value is clamped to 0 and draws a zero-width bar.
		Assert.Equal (0, Engine.drawn.Single (d => d.texture == hud.health_bar).rect.width);
		Assert.Equal (0, kid.health);
	}

	[Fact]
	public void CameraZonesFollowTheKidUpAndFixTheFinalView () {
		Place (40, 0.5f);
		Play (3);
		// At x 40 the camera sits at x 43 and y 1.3. Near x 228 it moves to a fixed view at (233,
		// 2.12, −5.63) while the kid keeps walking.
		Assert.Equal (43, camera.position.x, 3);
		Assert.Equal (1.3f, camera.position.y, 3);
		Place (228, -2.5f);
		Play (5, KeyCode.RightArrow);
		Assert.Equal ((233f, 2.12f, -5.63f), (camera.position.x, camera.position.y, camera.position.z));
	}

	[Fact]
	public void AtNoSanityTheDeathScreenShowsAndRStartsAgain () {
		kid.insanity = 1;
		// Starting from insanity 1, the 10 per second drain empties it within these frames. Unity
		// names instantiated copies with the "(Clone)" suffix.
		ColourOn (KeyCode.Alpha1);
		Play (10, KeyCode.LeftAlt);
		Assert.Single (Engine.objects, o => o.name == "DeadScreen(Clone)");
		Play (1, KeyCode.R);
		// R reloads the scene with a new Player, so the kid field now points at the old one.
		Player again = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		Assert.NotSame (kid, again);
		Assert.Equal ((0f, 0.5f, 100f, 100f), (again.transform.position.x, again.transform.position.y, again.health, again.insanity));
		Assert.DoesNotContain (Engine.objects, o => o.name == "DeadScreen(Clone)");
	}

	[Fact]
	public void AtTheHouseTheWinScreenShowsTheKidStopsAndEQuits () {
		Place (237, -2.5f);
		// 30 frames of walking from x 237 reach the house. Further input leaves the kid in place,
		// the win screen appears only once, and E sets Engine.quit.
		Play (30, KeyCode.RightArrow);
		Assert.Single (Engine.objects, o => o.name == "WinScreen(Clone)");
		float x = kid.transform.position.x;
		Play (5, KeyCode.RightArrow);
		Assert.Equal (x, kid.transform.position.x);
		Assert.Single (Engine.objects, o => o.name == "WinScreen(Clone)");
		Play (1, KeyCode.E);
		Assert.True (Engine.quit);
	}
}
