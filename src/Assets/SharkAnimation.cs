/*
 * Drives the shark's sprite sheet from the player's colour flags and also rewrites enemyId on this
 * object's Enemy component. While no flag is set it restores the id read at Start, and under isG
 * or isB it writes 11. Each Update picks the form, FindAnimation maps the form plus onAttack to an
 * animation id, and PlayAnimation advances and wraps the frame before setting the texture offset.
 */
using UnityEngine;

public class SharkAnimation : MonoBehaviour {
	
	public int columns = 5;
	public int rows = 5;
	public int currentFrame = 1; 
	public float fps = 10; 
	Vector2 framePosition;
	Vector2 frameSize; 
	Vector2 frameOffset;
	int i;
	
	int sharkIdleMin = 1; 
	int	sharkIdleMax = 4; 
	
	int sharkAttackMin = 5; 
	int	sharkAttackMax = 7; 
	
	int anglerIdle = 8; 
	
	int anglerAttackMin = 9; 
	int	anglerAttackMax = 11; 
	
	int fishesMin = 12; 
	int fishesMax = 18; 
	
	int seahorsesMin = 19; 
	int seahorsesMax = 21; 
	
	int animSharkAttack = 1;
	int animAnglerIdle = 2;
	int animAnglerAttack = 3;
	
	int animFishes = 4; 
	int animSeahorses = 5;
	
	public int currentAnim; 
	
	public float animTime;
	
	bool isShark;
	bool isAngler;
	bool isFish;
	bool isSeahorse;
	
	public bool attack;
	bool onAttack;
	
	int animSharkIdle;
	/// <summary>
	/// Holds the enemyId read in Start, which is written back whenever the player has no colour
	/// flag.
	/// </summary>
	int sharkId;

	GameObject player;
	Player playerProperties;
	public Enemy enemy;
	
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerProperties = player.GetComponent<Player>();
		// Requires an Enemy on the same object; its enemyId is read only once, here.
		enemy = GetComponent<Enemy>();
		sharkId = enemy.enemyId;

		isAngler = false; 
		isFish = false; 
		isSeahorse = false; 
		isShark = true;
		onAttack = false;

	}
	
	// Update is called once per frame
	void Update () {
		
		if(!playerProperties.isR && !playerProperties.isG && !playerProperties.isB){
			isAngler = false; 
			isFish = false; 
			isSeahorse = false; 
			isShark = true; 
			enemy.enemyId = sharkId;
		}
		
		// isR leaves enemyId alone, so it keeps its last value: the shark id when coming from the
		// uncoloured state, or 11 when coming from isG or isB.
		if(playerProperties.isR){
			isAngler = true; 
			isFish = false; 
			isSeahorse = false; 
			isShark = false; 
			
		}
		
		if(playerProperties.isG){
			isAngler = false; 
			isFish = true; 
			isSeahorse = false; 
			isShark = false; 

			enemy.enemyId = 11;
			
		}
		
		if(playerProperties.isB){
			
			isAngler = false; 
			isFish = false; 
			isSeahorse = true; 
			isShark = false; 

			enemy.enemyId = 11;
			
		}
		
		FindAnimation();
		PlayAnimation();
	}
	
	void FindAnimation(){

		if(isShark == true){
			if(onAttack == true){
				
				currentAnim = animSharkAttack; 
			}
			else {
				// animSharkIdle is never assigned, so shark idle is animation id 0.
				currentAnim = animSharkIdle; 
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
		animTime -= Time.deltaTime; 
		// Adding the interval to the leftover, rather than resetting it, keeps the average rate
		// near fps.
		if(animTime <= 0){
			currentFrame++; 
			animTime += 1/fps;
		}
		
		if(currentAnim == animFishes){
			currentFrame = Mathf.Clamp(currentFrame, fishesMin, fishesMax); 
		}
		
		if(currentAnim == animAnglerIdle){
			// Angler idle is a single frame, 8.
			currentFrame = Mathf.Clamp(currentFrame, anglerIdle, anglerIdle); 
		}
		
		
		if(currentAnim == animSharkIdle){
			currentFrame = Mathf.Clamp(currentFrame, sharkIdleMin, sharkIdleMax + 1); 
			if(currentFrame > sharkIdleMax){
				currentFrame = sharkIdleMin; 
			}
		}
		
		if(currentAnim == animSharkAttack){
			// The attack loops 5, 6, 7: frame 7 steps to 8, clamps to 8, and wraps to 5.
			currentFrame = Mathf.Clamp(currentFrame, sharkAttackMin, sharkAttackMax + 1); 
			
			if(currentFrame > sharkAttackMax){
				currentFrame = sharkAttackMin; 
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
		
		// With 5 columns, frame 8 leaves the loop with i at 3 and the row at 2, giving offset
		// (0.4, 0.6).
		i = currentFrame; 
		while(i > columns){
			framePosition.y += 1.0F; 
			i -= rows;
		}
		framePosition.x = i-1; 
		
		frameSize = new Vector2(1.0f / columns, 1.0f / rows);
		frameOffset = new Vector2(framePosition.x / columns, 1.0f - (framePosition.y / rows)); 
		renderer.material.SetTextureOffset("_MainTex", frameOffset);
	}
	
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			// Set when a Player-tagged collider enters and cleared when it exits, so the attack
			// frames play only while the two overlap.
			onAttack = true; 
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			onAttack = false; 
		}
	}
}
