/*
 * Runs the playable character: movement, jumping, health and insanity, an item inventory, colour
 * filters that swap background and foreground textures, and the win and death screens. While
 * onPlay is true, Update handles death checks, a reversed-gravity zone, stat caps, insanity drift,
 * keyboard input and the level markers along x. Once onPlay is false, Update only waits for R to
 * reload the PlayScreen scene or E to quit. Trigger and collision callbacks handle enemy damage,
 * ground contact, jump-force zones and the final camera and win triggers.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public float health;
	public float insanity;

	public int item_r, item_g, item_b, item_candy_normal, item_candy_super, item_toy_low, item_toy_normal, item_toy_super;
	public int currentItem;
	public int pow_candy_normal, pow_candy_super, pow_toy_low, pow_toy_normal, pow_toy_super;
	public bool isR, isG, isB;
	public int level;
	public float velocity;
	public bool onAir;
	public float jump;
	private bool jumpActive;
	public GameObject[] backgrounds;
	public GameObject[] foregrounds;
	/// <summary>
	/// Indexed as level*4 + k, where k is 0 for the plain texture and 1, 2, 3 for the R, G and B
	/// filters. fore_textures uses (level-1)*4 + k, because level 0 has no foreground.
	/// </summary>
	public Texture2D[] textures;
	public Texture2D[] fore_textures;
	public bool caveInst;
	public bool seaInst;
	public bool sewerInst;
	public bool townInst;
	public bool onPlay;

	public GameObject winScreen;
	public GameObject deadScreen;
	public Camera camera;
	private bool dead, win;
	private GameObject tempScreen;
	// Use this for initialization
	void Start () {
		onPlay = true;
		currentItem = 0;
		health = 100.0f;
		insanity = 100.0f;
		item_r = 0;
		item_g = 0;
		item_b = 0;
		item_candy_normal = 0;
		item_candy_super = 0;
		item_toy_low = 0;
		item_toy_normal = 0;
		item_toy_super = 0;
		pow_candy_normal = 25;
		pow_candy_super = 35;
		pow_toy_low = 20;
		pow_toy_normal = 30;
		pow_toy_super = 40;
		isR = false;
		isG = false;
		isB = false;
		level = 0;
		velocity = 0.0f;
		jump = 350.0f;
		onAir = false;
		caveInst = false;
		seaInst = false;
		sewerInst = false;
		townInst = false;
		jumpActive = true;
		dead = false;
		win = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!onPlay) {
			if (dead) {
				// The null check spawns the death screen only once, one unit in front of the
				// camera on z.
				if (tempScreen == null) {
					tempScreen = (GameObject) Instantiate (deadScreen, new Vector3(camera.transform.position.x, camera.transform.position.y,camera.transform.position.z+1.0f), Quaternion.identity);
				}
				if (Input.GetKey(KeyCode.R)){
					Destroy(tempScreen);
					Debug.Log ("asdsa");
					Application.LoadLevel("PlayScreen");
				}else if (Input.GetKey(KeyCode.E)){
					Destroy(tempScreen);
					Application.Quit();
				}

			}
			if (win){
				if (Input.GetKey(KeyCode.R)){
					Application.LoadLevel("PlayScreen");
				}else if (Input.GetKey(KeyCode.E)){
					Application.Quit();
				}
			}
		} else {
			// Either stat at or below zero ends play, and from the next frame Update takes the
			// branch above.
			if (health <= 0 || insanity <= 0 ){
				onPlay = false;
				dead = true;
			}
			// Inside this box (67 < x < 112, y < -0.3) gravity points up and jumping is off.
			// Physics.gravity is global, so every rigidbody in the scene flips with it.
			if (transform.position.x > 67.0f && transform.position.x < 112.0f && transform.position.y < -0.3) {
				jumpActive = false;
				Physics.gravity = new Vector3 (0, 9.8f, 0);
			} else {
				jumpActive = true;
				Physics.gravity = new Vector3 (0, -9.8f, 0);
			}
			
			// The caps run before this frame's pickups, so a boost on keys 4–8 can leave a value
			// above 100 until the next Update.
			if (health > 100.0f) {
				health = 100.0f;
			}
			if (insanity > 100.0f) {
				insanity = 100.0f;
			}
			// Holding a filter drains insanity at 10 per second, so a full bar lasts 10 s; without
			// a filter it recovers at 3 per second up to 100.
			if (isR || isG || isB) {
				insanity = insanity - Time.deltaTime * 10.0f;
				Debug.Log ("Insanity : " + insanity);
			} else {
				if (insanity < 100.0f) {
					insanity = insanity + Time.deltaTime * 3.0f;
					if (insanity > 100.0f) {
						insanity = 100.0f;
					}
				}
			}
			if (Input.GetKey (KeyCode.RightArrow)) {
				// velocity is zeroed after each step, so the move is a fixed 2.8 units per second
				// along local x, not an acceleration.
				velocity += Time.deltaTime * 2.8f;
				transform.Translate (velocity, 0.0f, 0.0f);
				velocity = 0.0f;
			}	
			
			
			// Only touching a Ground collider clears onAir, so the player gets one jump per
			// landing; a JumpController zone may lower jump to 50.
			if (Input.GetKeyDown (KeyCode.UpArrow) && !onAir && jumpActive) {
				rigidbody.AddRelativeForce (0, jump, 0);
				onAir = true;
			}
			
			
			if (Input.GetKeyDown (KeyCode.LeftAlt) || Input.GetKeyDown (KeyCode.RightAlt)) {
				if (currentItem == 1) {
					if (item_r > 0) {
						// Each Alt press with a stocked item uses one and applies that filter; for
						// example, green at level 2 sets textures[10] and fore_textures[6].
						if (level == 0) {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [1]);
							isR = true;
							item_r--;
						} else {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [level * 4 + 1]);
							foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 1]);
							isR = true;
							item_r--;
						}
					}
				} else if (currentItem == 2) {	
					if (item_g > 0) {
						if (level == 0) {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [2]);
							isG = true;
							item_g--;
						} else {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [level * 4 + 2]);
							foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 2]);
							isG = true;
							item_g--;
						}
					}
				} else if (currentItem == 3) {	
					if (item_b > 0) {
						if (level == 0) {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [3]);
							isB = true;
							item_b--;
						} else {
							backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [level * 4 + 3]);
							foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 3]);
							isB = true;
							item_b--;
						}
					}
				} 
			}
			
			// Releasing Alt restores the level's plain textures and clears all three flags,
			// whether or not the press spent an item.
			if (Input.GetKeyUp (KeyCode.LeftAlt) || Input.GetKeyUp (KeyCode.RightAlt)) {
				
				backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [0 + 4 * level]);
				if (level != 0) {
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4]);
				}
				isR = false;
				isG = false;
				isB = false;
			}
			
			
			if (Input.GetKeyDown (KeyCode.Alpha1)) {
				currentItem = 1;
			}
			if (Input.GetKeyDown (KeyCode.Alpha2)) {
				currentItem = 2;
			}
			if (Input.GetKeyDown (KeyCode.Alpha3)) {
				currentItem = 3;
			}
			// Keys 4–8 each spend one item at once and add its power: candy goes to health, toys
			// to insanity.
			if (Input.GetKeyDown (KeyCode.Alpha4)) {
				if (item_candy_normal > 0) {
					health += pow_candy_normal;
					item_candy_normal--;
				}
			}
			
			if (Input.GetKeyDown (KeyCode.Alpha5)) {
				if (item_candy_super > 0) {
					health += pow_candy_super;
					item_candy_super--;
				}
			}
			
			if (Input.GetKeyDown (KeyCode.Alpha6)) {
				if (item_toy_low > 0) {
					insanity += pow_toy_low;
					item_toy_low--;
				}
			}
			
			if (Input.GetKeyDown (KeyCode.Alpha7)) {
				if (item_toy_normal > 0) {
					insanity += pow_toy_normal;
					item_toy_normal--;
				}
			}
			
			if (Input.GetKeyDown (KeyCode.Alpha8)) {
				if (item_toy_super > 0) {
					insanity += pow_toy_super;
					item_toy_super--;
				}
			}
			
			// Each 1-unit window along x sets the level. If a filter is held while crossing it,
			// the new level's filtered textures are applied at once; for example, R at level 1
			// uses textures[5] = 1*4 + 1.
			if (transform.position.x > 31.5 && transform.position.x < 32.5) {
				level = 1;
				if (isR) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [5]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 1]);
				}
				if (isG) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [6]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 2]);
				}
				if (isB) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [7]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 3]);
				}
			}
			
			if (transform.position.x > 63.5 && transform.position.x < 64.5) {
				level = 2;
				if (isR) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [9]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 1]);
				}
				if (isG) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [10]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 2]);
				}
				if (isB) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [11]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 3]);
				}
			}
			
			if (transform.position.x > 111.5 && transform.position.x < 112.5) {
				level = 3;
				if (isR) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [13]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 1]);
				}
				if (isG) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [14]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 2]);
				}
				if (isB) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [15]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 3]);
				}
			}
			
			if (transform.position.x > 191.5 && transform.position.x < 192.5) {
				level = 4;
				if (isR) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [17]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 1]);
				}
				if (isG) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [18]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 2]);
				}
				if (isB) {
					backgrounds [level].renderer.material.SetTexture ("_MainTex", textures [19]);
					foregrounds [level-1].renderer.material.SetTexture ("_MainTex", fore_textures [(level-1) * 4 + 3]);
				}
			}
			
		}
	}
	
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Ground") {
			onAir = false;
		} 
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Enemy") {
			// Enemies with an id below 8 hurt once on entry; ids 8 and up hurt continuously in
			// OnTriggerStay.
			if(other.GetComponent<Enemy>().enemyId < 8){
			health -= other.GetComponent<Enemy>().damage;
			Debug.Log(health);
			}
		}
		
		if (other.tag == "FinalCamera") {
			Debug.Log(health); 
			// This is the same fixed view that CameraPosition sets, and setting onFinalCamera
			// stops its follow code.
			camera.GetComponent<CameraPosition>().onFinalCamera = true;
			camera.transform.position = new Vector3(233f, 2.12f, -5.63f);
		}
		

		if (other.tag == "WinnerHouse") {
			// The key checks here only catch R or E already held at the moment of entry; otherwise
			// Update's win branch waits for them. This local instance is separate from the
			// tempScreen field.
			GameObject tempScreen = (GameObject) Instantiate (winScreen, new Vector3(camera.transform.position.x, camera.transform.position.y,camera.transform.position.z+1.0f), Quaternion.identity);
			win = true;
			onPlay = false;
			if (Input.GetKey(KeyCode.R)){
				Destroy(tempScreen);
				Debug.Log ("asdsa");
				Application.LoadLevel("PlayScreen");
			}else if (Input.GetKey(KeyCode.E)){
				Destroy(tempScreen);
				Application.Quit();
			}
		}
	}
	
	void OnTriggerStay(Collider other){
		if (other.tag == "Enemy") {
			if(other.GetComponent<Enemy>().enemyId > 7) {
				// Contact drains 5 times the enemy's damage per second.
				health -= ( Time.deltaTime * 5.0f ) * other.GetComponent<Enemy>().damage;
			}
		}
		
		if (other.tag == "JumpController") {
			// With no filter active, the jump force drops to 50 while inside; OnTriggerExit
			// restores 350.
			if(!isR && !isG && !isB) {
				jump = 50.0f;
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag == "JumpController") {
			jump = 350.0f;
		}
	}
}
