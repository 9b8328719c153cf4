/*
 * Animates the wolf enemy on a sheet of columns × rows cells, 5×5 by default. The player's isR,
 * isG and isB flags swap the wolf for angler, fish or seahorse frames. Update sets the form flags,
 * and FindAnimation picks an animation id using the onAttack flag kept by the trigger callbacks.
 * PlayAnimation times the frame, holds it inside the current range and points the material at that
 * cell.
 */
using UnityEngine;

public class WolfAnimation : MonoBehaviour {

	public int columns = 5;
	public int rows = 5;
	public int currentFrame = 1; 
	public float fps = 10; 
	Vector2 framePosition;
	Vector2 frameSize; 
	Vector2 frameOffset;
	int i;
	
	/// <summary>
	/// Ranges are inclusive frame numbers on the one sheet: wolf 1–7, angler 8–11, fishes 12–18,
	/// seahorses 19–21.
	/// </summary>
	int wolfIdleMin = 1; 
	int	wolfIdleMax = 4; 
	
	int wolfAttackMin = 5; 
	int	wolfAttackMax = 7; 
	
	int anglerIdle = 8; 
	
	int anglerAttackMin = 9; 
	int	anglerAttackMax = 11; 
	
	int fishesMin = 12; 
	int fishesMax = 18; 
	
	int seahorsesMin = 19; 
	int seahorsesMax = 21; 
	
	int animWolfAttack = 1;
	int animAnglerIdle = 2;
	int animAnglerAttack = 3;
	
	int animFishes = 4; 
	int animSeahorses = 5;
	
	public int currentAnim; 
	
	public float animTime;
	
	bool isWolf;
	bool isAngler;
	bool isFish;
	bool isSeahorse;
	
	public bool attack;
	bool onAttack;
	
	/// <summary>
	/// Left at its default 0, which is the id that PlayAnimation treats as wolf idle.
	/// </summary>
	int animWolfIdle;
	
	GameObject player;
	Player playerProperties;
	
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerProperties = player.GetComponent<Player>();
		
		isAngler = false; 
		isFish = false; 
		isSeahorse = false; 
		isWolf = true;
		onAttack = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!playerProperties.isR && !playerProperties.isG && !playerProperties.isB){
			isAngler = false; 
			isFish = false; 
			isSeahorse = false; 
			isWolf = true; 
		}
		
		if(playerProperties.isR){
			isAngler = true; 
			isFish = false; 
			isSeahorse = false; 
			isWolf = false; 
			
		}
		
		if(playerProperties.isG){
			isAngler = false; 
			isFish = true; 
			isSeahorse = false; 
			isWolf = false; 
			
		}
		
		// Evaluated last, so isB overrides isG and isR when several flags are set.
		if(playerProperties.isB){
			
			isAngler = false; 
			isFish = false; 
			isSeahorse = true; 
			isWolf = false; 
			
		}
		
		FindAnimation();
		PlayAnimation();
	}
	
	void FindAnimation(){
		Debug.Log("Find Animation");
		
		
		if(isWolf == true){
			if(onAttack == true){
				
				currentAnim = animWolfAttack; 
			}
			else {
				currentAnim = animWolfIdle; 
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
		animTime -= Time.deltaTime; 
		// A negative animTime keeps its remainder, so a slow frame is made up by advancing again
		// on the following Updates.
		if(animTime <= 0){
			currentFrame++; 
			animTime += 1/fps;
		}
		
		if(currentAnim == animFishes){
			currentFrame = Mathf.Clamp(currentFrame, fishesMin, fishesMax); 
		}
		
		if(currentAnim == animAnglerIdle){
			currentFrame = Mathf.Clamp(currentFrame, anglerIdle, anglerIdle); 
		}
		
		
		if(currentAnim == animWolfIdle){
			// Clamping to max+1 first pulls a frame from another animation into range: seahorse
			// frame 21 becomes 5, which then wraps to 1.
			currentFrame = Mathf.Clamp(currentFrame, wolfIdleMin, wolfIdleMax + 1); 
			if(currentFrame > wolfIdleMax){
				currentFrame = wolfIdleMin; 
			}
		}
		
		if(currentAnim == animWolfAttack){
			currentFrame = Mathf.Clamp(currentFrame, wolfAttackMin, wolfAttackMax + 1); 
			
			if(currentFrame > wolfAttackMax){
				currentFrame = wolfAttackMin; 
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
		
		i = currentFrame; 
		// For frame 21 on 5×5, i goes 21, 16, 11, 6, 1, ending on row 5, column 0, which gives
		// offset (0, 0).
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
			// Only Player-tagged colliders switch the wolf or angler to its attack frames; fishes
			// and seahorses ignore this flag.
			onAttack = true; 
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			onAttack = false; 
		}
	}
}
