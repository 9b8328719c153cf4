/*
 * Animates an enemy sprite sheet whose look follows the player's colour flags: no flag shows the
 * rat, isR an angler, isG fishes and isB seahorses. Each Update picks the form first.
 * FindAnimation then turns the form and the trigger-driven onAttack flag into an animation id.
 * PlayAnimation steps the frame at fps, keeps it inside that animation's frame range, and moves
 * the texture offset to the frame's cell.
 */
using UnityEngine;

public class RatAnimation : MonoBehaviour {

	public int columns = 5;
	public int rows = 5;
	public int currentFrame = 1; 
	public float fps = 10; 
	Vector2 framePosition;
	Vector2 frameSize; 
	Vector2 frameOffset;
	int i;

	/// <summary>
	/// Frame numbers are 1-based cells of one shared sheet, counted left to right and then top to
	/// bottom.
	/// </summary>
	int ratIdleMin = 1; 
	int	ratIdleMax = 4; 

	int ratAttackMin = 5; 
	int	ratAttackMax = 7; 

	int anglerIdle = 8; 

	int anglerAttackMin = 9; 
	int	anglerAttackMax = 11; 

	int fishesMin = 12; 
	int fishesMax = 18; 

	int seahorsesMin = 19; 
	int seahorsesMax = 21; 

	int animRatAttack = 1;
	int animAnglerIdle = 2;
	int animAnglerAttack = 3;

	int animFishes = 4; 
	int animSeahorses = 5;

	public int currentAnim; 

	public float animTime;

	bool isRat;
	bool isAngler;
	bool isFish;
	bool isSeahorse;

	public bool attack;
	bool onAttack;

	/// <summary>
	/// Nothing assigns this, so it stays 0, and 0 is the rat idle animation id.
	/// </summary>
	int animRatIdle;
	
	GameObject player;
	Player playerProperties;

	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerProperties = player.GetComponent<Player>();
		
		isAngler = false; 
		isFish = false; 
		isSeahorse = false; 
		isRat = true;
		onAttack = false;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(!playerProperties.isR && !playerProperties.isG && !playerProperties.isB){
			isAngler = false; 
			isFish = false; 
			isSeahorse = false; 
			isRat = true; 
		}

		if(playerProperties.isR){
			isAngler = true; 
			isFish = false; 
			isSeahorse = false; 
			isRat = false; 
			
		}
		
		if(playerProperties.isG){
			isAngler = false; 
			isFish = true; 
			isSeahorse = false; 
			isRat = false; 
			
		}
		
		// The checks run in order, so when several flags are set the last one wins: isB over isG
		// over isR.
		if(playerProperties.isB){
			
			isAngler = false; 
			isFish = false; 
			isSeahorse = true; 
			isRat = false; 
			
		}

		FindAnimation();
		PlayAnimation();
	}

	void FindAnimation(){
		Debug.Log("Find Animation");


		if(isRat == true){
			if(onAttack == true){

				currentAnim = animRatAttack; 
			}
			else {
				currentAnim = animRatIdle; 
			}
		}

		if(isAngler == true){
			if(onAttack == true){
				currentAnim = animAnglerAttack; 
			}
			else{
				currentAnim = animAnglerIdle; 
			}
		}
		
		if(isFish == true){
			currentAnim = animFishes; 
		}

		if(isSeahorse == true){
			currentAnim = animSeahorses; 
		}
	}

	void PlayAnimation(){
		Debug.Log("Play Animation");
		// The frame advances at most once per Update; at fps 10 a frame lasts 0.1 s.
		animTime -= Time.deltaTime; 
		if(animTime <= 0){
			currentFrame++; 
			animTime += 1/fps;
		}

		if(currentAnim == animFishes){
			// Fishes clamp without wrapping, so they run up to 18 once and then hold on 18.
			currentFrame = Mathf.Clamp(currentFrame, fishesMin, fishesMax); 
		}

		if(currentAnim == animAnglerIdle){
			currentFrame = Mathf.Clamp(currentFrame, anglerIdle, anglerIdle); 
		}


		if(currentAnim == animRatIdle){
			// Looping ranges clamp to max+1 and wrap that value to min. For example, switching
			// from fish frame 18 to rat idle clamps to 5, which wraps to 1.
			currentFrame = Mathf.Clamp(currentFrame, ratIdleMin, ratIdleMax + 1); 
			if(currentFrame > ratIdleMax){
				currentFrame = ratIdleMin; 
			}
		}

		if(currentAnim == animRatAttack){
			currentFrame = Mathf.Clamp(currentFrame, ratAttackMin, ratAttackMax + 1); 

			if(currentFrame > ratAttackMax){
				currentFrame = ratAttackMin; 
			}
		}

		if(currentAnim == animAnglerAttack){
			currentFrame = Mathf.Clamp(currentFrame, anglerAttackMin, anglerAttackMax + 1); 
			
			if(currentFrame > anglerAttackMax){
				currentFrame = anglerAttackMin; 
			}
		}

		if(currentAnim == animSeahorses){
			currentFrame = Mathf.Clamp(currentFrame, seahorsesMin, seahorsesMax + 1); 
			
			if(currentFrame > seahorsesMax){
				currentFrame = seahorsesMin; 
			}
		}

		
		framePosition.y = 1.0F; 
		
		// Each loop pass moves one row down. With 5×5, frame 12 goes 12, 7, 2, ending on column 1,
		// row 3, which gives offset (0.2, 0.4); row 1 maps to y offset 0.8.
		i = currentFrame; 
		while(i > columns){
			framePosition.y += 1.0F; 
			i -= rows;
		}
		framePosition.x = i-1; 

		frameSize = new Vector2(1.0f / columns, 1.0f / rows);
		frameOffset = new Vector2(framePosition.x / columns, 1.0f - (framePosition.y / rows)); 
		Debug.Log("set texture");
		renderer.material.SetTextureOffset("_MainTex", frameOffset);
	}
	

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			onAttack = true; 
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			onAttack = false; 
		}
	}
}
