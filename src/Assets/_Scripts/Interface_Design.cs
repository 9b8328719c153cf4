/*
 * Draws the HUD on every GUI pass from the Player found by tag at Start: health and insanity bars,
 * five item slots and their counts. Start only fills in fixed pixel positions and sizes. OnGUI
 * reads the player's values on every call and draws each bar as background, then a fill scaled by
 * the value over 100, then the foreground. It picks a selected or normal icon for the first three
 * slots from currentItem.
 */
using UnityEngine;

public class Interface_Design : MonoBehaviour {


	private GameObject player;
	private Player playerProperties;

	public Texture health_background;
	public Texture health_bar;
	public Texture health_foreground;
	public Texture insanity_background;
	public Texture insanity_bar;
	public Texture insanity_foreground;

	public Texture normal_green;
	public Texture normal_red;
	public Texture normal_blue;
	public Texture normal_toy;
	public Texture normal_candy;
	public Texture selected_green;
	public Texture selected_red;
	public Texture selected_blue;
	public Texture selected_toy;
	public Texture selected_candy;

	public Texture[] numbers;

	private float numbersSpace, numbersSize, numbersL, numbersT;
	private float itemSpace, itemSize, itemL, itemT;

	private float percent_H, percent_I;

	private float topGuiHeight;
	private float topGuiWidth;
	private float healthBackgroundLeft;
	private float healthBackgroundTop;
	private float insanityBackgroundLeft;
	private float insanityBackgroundTop;

	private float healthBarHeight;
	private float healthBarWidth;
	private float healthBarTop;
	private float healthBarLeft;
	private float insanityBarHeight;
	private float insanityBarWidth;
	private float insanityBarTop;
	private float insanityBarLeft;



	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		playerProperties = player.GetComponent<Player> ();
		topGuiHeight = 41;
		topGuiWidth = 229;
		healthBackgroundLeft = 19.1f;
		healthBackgroundTop = 20;
		insanityBackgroundLeft = 310.7f;
		insanityBackgroundTop = 20;
		healthBarHeight = 23.4f;
		healthBarWidth = 208;
		insanityBarHeight = 25.6f;
		insanityBarWidth = 192.2f;
		healthBarLeft = 28.9f;
		healthBarTop = 27.7f;
		insanityBarLeft = 341.4f;
		insanityBarTop = 26.5f;
		itemSpace = 54.0f;
		itemSize = 64.0f;
		itemL = 560.0f;
		itemT = 8.9f;

		numbersSpace = 54.0f;
		numbersSize = 16.0f;
		numbersL = 596.0f;
		numbersT = 49.0f;
	
	}
	
	void OnGUI () {

		// Negative values are written back into the Player as zero, so the bar widths below never
		// go negative.
		if (playerProperties.health < 0) {
			playerProperties.health = 0.0F;
		}

		if (playerProperties.insanity < 0) {
			playerProperties.insanity = 0.0F;
		}

		// Values run from 0 to 100: health 50 gives 0.5, which is a fill 104 px wide out of 208.
		percent_H = playerProperties.health / 100.0f;
		percent_I = playerProperties.insanity / 100.0f;

		GUI.DrawTexture (new Rect (healthBackgroundLeft, healthBackgroundTop, topGuiWidth, topGuiHeight-2), health_background); 
		// Later draws land on top, so the fill sits over its background and under the foreground
		// frame.
		GUI.DrawTexture (new Rect (healthBarLeft, healthBarTop, percent_H * healthBarWidth, healthBarHeight), health_bar); 
		GUI.DrawTexture (new Rect (20, 20, topGuiWidth, topGuiHeight), health_foreground); 

		GUI.DrawTexture (new Rect (insanityBackgroundLeft, insanityBackgroundTop , topGuiWidth, topGuiHeight), insanity_background);
		GUI.DrawTexture (new Rect (insanityBarLeft, insanityBarTop, percent_I * insanityBarWidth, insanityBarHeight), insanity_bar); 
		GUI.DrawTexture (new Rect (315, 20, topGuiWidth, topGuiHeight), insanity_foreground); 


		// Slot k is drawn at x = 560 + 54k: red at 560, green 614, blue 668, toy 722 and candy
		// 776.
		if (playerProperties.currentItem == 1) {
			GUI.DrawTexture (new Rect (itemL + itemSpace*0, itemT, itemSize, itemSize), selected_red);
		} else {
			GUI.DrawTexture (new Rect (itemL + itemSpace*0, itemT, itemSize, itemSize), normal_red);
		}


		if (playerProperties.currentItem == 2) {
			GUI.DrawTexture (new Rect (itemL + itemSpace*1, itemT, itemSize, itemSize), selected_green);
		} else {
			GUI.DrawTexture (new Rect (itemL + itemSpace*1, itemT, itemSize, itemSize), normal_green);
		}


		if (playerProperties.currentItem == 3) {
			GUI.DrawTexture (new Rect (itemL + itemSpace*2, itemT, itemSize, itemSize), selected_blue);
		} else {
			GUI.DrawTexture (new Rect (itemL + itemSpace*2, itemT, itemSize, itemSize), normal_blue);
		}

		// The toy and candy slots always use their normal icons; only currentItem 1 to 3 gets a
		// selected icon.
		GUI.DrawTexture (new Rect (itemL + itemSpace*3, itemT, itemSize, itemSize), normal_toy);

		GUI.DrawTexture (new Rect (itemL + itemSpace*4, itemT, itemSize, itemSize), normal_candy);



		// A count n shows numbers[n-1], so numbers[0] is the texture for one, and a count of zero
		// draws nothing. numbers must hold at least as many textures as the largest count. Each
		// digit sits 36 px right of its slot's left edge.
		if (playerProperties.item_r != 0) {
			GUI.DrawTexture (new Rect (numbersL + numbersSpace*0, numbersT, numbersSize, numbersSize), numbers[playerProperties.item_r-1]);
		}

		if (playerProperties.item_g != 0) {
			GUI.DrawTexture (new Rect (numbersL + numbersSpace*1, numbersT, numbersSize, numbersSize), numbers[playerProperties.item_g-1]);
		}

		if (playerProperties.item_b != 0) {
			GUI.DrawTexture (new Rect (numbersL + numbersSpace*2, numbersT, numbersSize, numbersSize), numbers[playerProperties.item_b-1]);
		}

		// Only the normal toy and normal candy counts are shown; the low toy, super toy and super
		// candy counts have no slot.
		if (playerProperties.item_toy_normal != 0) {
			GUI.DrawTexture (new Rect (numbersL + numbersSpace*3, numbersT, numbersSize, numbersSize), numbers[playerProperties.item_toy_normal-1]);
		}

		if (playerProperties.item_candy_normal != 0) {
			GUI.DrawTexture (new Rect (numbersL + numbersSpace*4, numbersT, numbersSize, numbersSize), numbers[playerProperties.item_candy_normal-1]);
		}

	}
}
