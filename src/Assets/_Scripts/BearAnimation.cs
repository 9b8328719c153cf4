/*
 * Animates a sprite sheet on this object by moving its texture offset. Each Update reads the
 * Player's R, G and B flags to pick a form. FindAnimation turns that form and the attack flag into
 * an animation index. PlayAnimation then advances a timer, keeps the frame inside that animation's
 * range and turns it into a UV offset. Trigger contact with the Player sets and clears the attack
 * flag.
 */
using UnityEngine;

public class BearAnimation : MonoBehaviour {

	public int columns = 5;
	public int rows = 5;
	/// <summary>
	/// Frames are 1-based and counted left to right, then top to bottom.
	/// </summary>
	public int currentFrame = 1;
	public int currentAnim;
	public float fps = 10;
	public float animTime;

	private int bearIdleMin = 1;
	private int bearIdleMax = 4;

	private int bearAttackMin = 5;
	private int bearAttackMax = 8;

	private int fireIdleMin = 9;
	private int fireIdleMax = 11;

	private int snakeIdle = 12;
	private int snakeAttackMin = 13;
	private int snakeAttackMax = 17;

	private int rockIdle = 18;

	private Vector2 framePosition;
	private Vector2 frameSize;
	private Vector2 frameOffset;

	private int animBearAttack = 1;
	private int animBearIdle = 0;
	private int animFireIdle = 2;
	private int animSnakeIdle = 3;
	private int animSnakeAttack = 4;
	private int animRockIdle = 5;

	private int i;

	private bool isBear, isFire, isSnake, isRock;
	public bool attack;
	private bool onAttack;

	private GameObject player;
	private Player playerProperties;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		playerProperties = player.GetComponent<Player> ();

		isFire = false;
		isSnake = false;
		isRock = false;
		isBear = true;
		onAttack = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// The checks run R, G, B in order, so when several flags are true the last one wins: B's
		// rock beats G's snake, which beats R's fire.
		if (!playerProperties.isR && !playerProperties.isG && !playerProperties.isB) {
			isFire = false;
			isSnake = false;
			isRock = false;
			isBear = true;
		} 

		if (playerProperties.isR) {
			isFire = true;
			isSnake = false;
			isRock = false;
			isBear = false;
		} 
		if (playerProperties.isG) {
			isFire = false;
			isSnake = true;
			isRock = false;
			isBear = false;
		} 
		if (playerProperties.isB) {
			isFire = false;
			isSnake = false;
			isRock = true;
			isBear = false;
		}

		FindAnimation ();
		PlayAnimation ();
	}

	void FindAnimation(){

		if (isBear) {
			if (onAttack) {
				currentAnim = animBearAttack;
			} else {
				currentAnim = animBearIdle;
			}
		}

		if (isFire) {
			currentAnim = animFireIdle;
		}

		if (isSnake){
			if(onAttack){
				currentAnim = animSnakeAttack;
			}else{
				currentAnim = animSnakeIdle;
			}
		}

		if (isRock) {
			currentAnim = animRockIdle;
		}

	

	}

	void PlayAnimation () {

		// When the countdown reaches zero it advances one frame and adds 1/fps (0.1 s at 10 fps)
		// rather than resetting, so leftover time carries over.
		animTime = animTime - Time.deltaTime;
		if (animTime <= 0) {
			currentFrame ++;
			animTime = animTime + 1 / fps;
		}


		if (currentAnim == animBearIdle) {
			// Clamping to one past the max pulls in a frame left over from another animation, and
			// the wrap then restarts it. For example, snake frame 17 clamps to 5 and wraps to 1,
			// so idle cycles through 1–4.
			currentFrame = Mathf.Clamp (currentFrame, bearIdleMin, bearIdleMax+1);
			if (currentFrame > bearIdleMax)
				currentFrame = bearIdleMin;
		}
			
		if (currentAnim == animBearAttack) {
			// There is no wrap here, so the attack holds its last frame until the attack ends.
			currentFrame = Mathf.Clamp (currentFrame, bearAttackMin, bearAttackMax);
		}

		if (currentAnim == animSnakeAttack) {
			currentFrame = Mathf.Clamp (currentFrame, snakeAttackMin, snakeAttackMax+1);
			if (currentFrame > snakeAttackMax)
				currentFrame = snakeAttackMin;
		}
	
		if (currentAnim == animSnakeIdle) {
			currentFrame = Mathf.Clamp (currentFrame, snakeIdle, snakeIdle);
		}
			
		if (currentAnim == animRockIdle) {
			currentFrame = Mathf.Clamp (currentFrame, rockIdle, rockIdle);
		}

		if (currentAnim == animFireIdle) {
			currentFrame = Mathf.Clamp (currentFrame, fireIdleMin, fireIdleMax+1);
			if (currentFrame > fireIdleMax)
				currentFrame = fireIdleMin;		
		}

		// With a 5x5 sheet, frame 7 passes the loop once, giving row 2 and column index 1, so the
		// offset is (0.2, 1 - 0.4 = 0.6); rows count down from the top.
		framePosition.y = 1;
		i = currentFrame;
		while (i > columns) {
			framePosition.y += 1;
			i -= rows;
		}

		framePosition.x = i - 1;

		frameSize = new Vector2(1.0f / columns, 1.0f / rows);
		frameOffset = new Vector2(framePosition.x / columns, 1.0f - (framePosition.y / rows));
		renderer.material.SetTextureOffset ("_MainTex", frameOffset);
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			onAttack = true;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			onAttack = false;
		}
	}

}
