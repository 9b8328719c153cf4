// Does the Unity engine's part for the scene "PlayScreen": builds it in code with blank placeholder art, registers
// it for Application.LoadLevel and plays it from standard input, a step a line: frames of 0.02 s and the keys held.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class PlayScreen {

	/// <summary>
	/// Engine.Load calls the builder found in Engine.levels, so Build is registered first; the
	/// entry also lets Application.LoadLevel("PlayScreen") rebuild the scene.
	/// </summary>
	public static void Load () {
		Engine.levels["PlayScreen"] = Build;
		Engine.Load ("PlayScreen");
	}

	static void Build () {
		// A solid 1 by 1 box at (0, 0.5): its bottom rests on the first ground's top at y 0.
		GameObject kid = Add ("Kid", "Player", 0, 0.5f, 1, 1, false);
		kid.AddComponent<Rigidbody> ();
		Player player = kid.AddComponent<Player> ();
		player.textures = Enumerable.Range (0, 20).Select (i => Blank ("texture" + i)).ToArray ();
		player.fore_textures = Enumerable.Range (0, 16).Select (i => Blank ("fore_texture" + i)).ToArray ();
		// Background i shows textures[4 * i]: texture0, texture4, texture8, texture12 and
		// texture16, so textures needs at least 17 entries.
		player.backgrounds = Enumerable.Range (0, 5).Select (i => Paint (new GameObject ("Background" + i), player.textures[4 * i])).ToArray ();
		for (int i = 0; i < 5; i++) {
			Background background = player.backgrounds[i].AddComponent<Background> ();
			background.prevBackground = i > 0 ? player.backgrounds[i - 1] : null;
			background.nextBackground = i < 4 ? player.backgrounds[i + 1] : null;
		}
		player.foregrounds = Enumerable.Range (0, 4).Select (i => Paint (new GameObject ("Foreground" + i), player.fore_textures[4 * i])).ToArray ();
		player.winScreen = Prefab ("WinScreen");
		player.deadScreen = Prefab ("DeadScreen");

		GameObject camera = Add ("Camera", "MainCamera", 3, 1, 1, 1, true);
		camera.transform.position.z = -10;
		player.camera = camera.AddComponent<Camera> ();
		camera.AddComponent<CameraPosition> ().kid = kid;
		Interface_Design hud = camera.AddComponent<Interface_Design> ();
		// Fills each public field of type exactly Texture with a blank named after the field; the
		// array numbers is not matched, so it is filled below.
		foreach (FieldInfo field in typeof (Interface_Design).GetFields ().Where (f => f.FieldType == typeof (Texture))) {
			field.SetValue (hud, Blank (field.Name));
		}
		hud.numbers = new Texture[] { Blank ("number1"), Blank ("number2"), Blank ("number3") };

		// The grounds span x -10 to 64 with their top at y 0, then x 64 to 300 with their top at y
		// -3.
		Add ("Ground", "Ground", 27, -0.5f, 74, 1, false);
		Add ("Ground", "Ground", 182, -3.5f, 236, 1, false);
		for (int id = 1; id <= 8; id++) {
			PowerUp powerUp = Paint (Add ("PowerUp" + id, "Untagged", id + 1, 0.5f, 1, 1, true), Blank ("powerups")).AddComponent<PowerUp> ();
			powerUp.powerUpId = id;
			powerUp.player = player;
		}
		AddEnemy<BearAnimation> ("Bear", 24, 0.5f, 1, 1);
		AddEnemy<SpiderAnimation> ("Spider", 48, 0.5f, 1, 2);
		AddEnemy<SharkAnimation> ("Shark", 90, -0.5f, 5, 3);
		AddEnemy<RatAnimation> ("Rat", 150, -2.5f, 1, 4);
		AddEnemy<WolfAnimation> ("Wolf", 210, -2.5f, 1, 5);
		// Triggers 20 high centred on y 0: the kid, 1 high, overlaps one while its y is within
		// 10.5 of 0.
		Add ("JumpController", "JumpController", 14, 0, 4, 20, true);
		Add ("CamCtrl", "CamCtrl", 48, 0, 32, 20, true);
		Add ("FinalCamera", "FinalCamera", 228, 0, 2, 20, true);
		Add ("WinnerHouse", "WinnerHouse", 240, 0, 2, 20, true);
	}

	static Texture2D Blank (string name) {
		return new Texture2D { name = name };
	}

	static GameObject Paint (GameObject o, Texture texture) {
		o.AddComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		return o;
	}

	/// <summary>
	/// The GameObject constructor adds every object to Engine.objects; removing it keeps the screen
	/// out of play, as a source for Instantiate copies named with "(Clone)".
	/// </summary>
	static GameObject Prefab (string name) {
		GameObject prefab = Paint (new GameObject (name), Blank (name));
		Engine.objects.Remove (prefab);
		return prefab;
	}

	static GameObject Add (string name, string tag, float x, float y, float width, float height, bool trigger) {
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, 0);
		Collider box = o.AddComponent<Collider> ();
		box.size = new Vector3 (width, height, 1);
		box.isTrigger = trigger;
		return o;
	}

	static void AddEnemy<T> (string name, float x, float y, float height, int id) where T : MonoBehaviour, new() {
		GameObject o = Paint (Add (name, "Enemy", x, y, 1, height, true), Blank (name));
		Enemy enemy = o.AddComponent<Enemy> ();
		enemy.enemyId = id;
		enemy.damage = 10;
		o.AddComponent<T> ();
	}

	/// <summary>
	/// Each line holds a frame count and key names, such as "50 RightArrow UpArrow" for 1 s with
	/// both keys held; frames is the running total.
	/// </summary>
	static void Main () {
		Load ();
		int frames = 0, count = 0;
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Skips blank lines, counts that are not non-negative integers and key names not in
			// KeyCode, matched by exact case; a count of 0 only prints the state.
			if (words.Length == 0 || !int.TryParse (words[0], out count) || count < 0 || words.Skip (1).Any (w => !Enum.GetNames<KeyCode> ().Contains (w))) {
				Console.Error.WriteLine ("not understood, skipped: " + line);
				continue;
			}
			KeyCode[] keys = words.Skip (1).Select (Enum.Parse<KeyCode>).ToArray ();
			// Stops mid-line once Application.Quit sets Engine.quit; the outer loop then ends too.
			for (int i = 0; i < count && !Engine.quit; i++, frames++) {
				Engine.Frame (0.02f, keys);
			}
			Print (frames);
		}
	}

	static void Print (int frames) {
		Player p = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		Vector3 kid = p.transform.position, camera = p.camera.transform.position;
		Interface_Design hud = p.camera.GetComponent<Interface_Design> ();
		// Red wins over green and green over blue; none when no flag is set.
		string colour = p.isR ? "red" : p.isG ? "green" : p.isB ? "blue" : "none";
		Console.WriteLine ($"frames {frames}: kid x {kid.x:0.00} y {kid.y:0.00} health {p.health:0.0} insanity {p.insanity:0.0} level {p.level} currentItem {p.currentItem}"
			+ $" items {p.item_r} {p.item_g} {p.item_b} {p.item_candy_normal} {p.item_candy_super} {p.item_toy_low} {p.item_toy_normal} {p.item_toy_super}"
			+ $" colour {colour} onAir {p.onAir} jump {p.jump} gravity {Physics.gravity.y}");
		// Level n shows backgrounds[n] and foregrounds[n - 1]; level 0 has no foreground, and
		// level 4 uses the last entry of each array.
		Console.WriteLine ($"  background {Texture (p.backgrounds[p.level])} foreground {(p.level > 0 ? Texture (p.foregrounds[p.level - 1]) : "none")}"
			+ $" camera ({camera.x:0.00}, {camera.y:0.00}, {camera.z:0.00}) hud bars {Bar (hud.health_bar)} {Bar (hud.insanity_bar)}");
		// Lists each distinct Instantiate copy still in the scene, or none, and counts the objects
		// still holding a PowerUp.
		Console.WriteLine ("  screens " + string.Join (" ", Engine.objects.Select (o => o.name).Where (n => n.EndsWith ("(Clone)")).Distinct ().DefaultIfEmpty ("none"))
			+ " power-ups left " + Engine.objects.Count (o => o.GetComponent<PowerUp> () != null));
		foreach (Enemy e in Engine.objects.Select (o => o.GetComponent<Enemy> ()).Where (e => e != null)) {
			// An offset never set reads (0, 0) from Material.
			Vector2 offset = e.renderer.material.GetTextureOffset ("_MainTex");
			Console.WriteLine ($"  {e.name} enemyId {e.enemyId} offset ({offset.x:0.00}, {offset.y:0.00})");
		}
	}

	static string Texture (GameObject o) {
		return o.renderer.material.GetTexture ("_MainTex").name;
	}

	static string Bar (Texture bar) {
		// Gives the width of the first DrawTexture call this frame with that texture, or none;
		// Engine.Frame clears drawn each frame, so earlier frames' draws don't count.
		return Engine.drawn.Where (d => d.texture == bar).Select (d => d.rect.width.ToString ("0.0")).DefaultIfEmpty ("none").First ();
	}
}
