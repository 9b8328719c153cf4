/*
 * Animates a spider on a 3×3 sheet while the player has no colour flag, looping idle frames 3–6
 * or, after the player touches it, attack frames 1–2. Under any colour flag it shows a fixed
 * bottom-row cell instead and sets enemyId to 11; with no flag it sets enemyId to 1.
 */
using UnityEngine;

public class SpiderAnimation : MonoBehaviour {

	public int columns; 
	public int rows; 
	public float offset;
	public int currentAnim = 10; 
	public int animIdle = 10; 
	public int animAttack = 11; 
	public int currentFrame = 1; 

	public int idleMin = 3; 
	public int idleMax = 6; 

	public int attackMin = 1; 
	public int attackMax = 2; 

	public bool isAttacked;
	public float fps = 10; 
	public bool isSpider;

	public bool isR;
	public bool isG;
	public bool isB;

	public Player player;
	public Enemy enemy;

	public float animTime;

	Vector2 framePosition;
	Vector2 frameSize; 
	Vector2 frameOffset;
	int i;

	void Start () {
		// Overrides any values given to the component before Start.
		columns = 3;
		rows = 3;
		offset = 1.0f/3.0f;
		isAttacked = false; 
		isSpider = true; 
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		enemy = GetComponent<Enemy>();
	}
	
	// Update is called once per frame
	void Update () {
		isR = player.isR;
		isG = player.isG;
		isB = player.isB;

		// Unlike the other enemy animators, isR takes priority here, because the else-if chain
		// below checks it first.
		if(isR || isG || isB){
			isSpider = false; 
		}
		else {
			enemy.enemyId = 1;
			isSpider = true; 
		}

		if(isSpider == true){
			PlayAnimation();
			
		}
		else if(isR == true){
			// Only the offset is set here, so the scale stays at whatever PlayAnimation last
			// applied, 1/3 per axis.
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0f));
			enemy.enemyId = 11;

		}

		else if(isG == true){
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.333f,0f));
			enemy.enemyId = 11;

		}

		else if(isB == true){
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.667f,0f));
			enemy.enemyId = 11;

		}
		
		
	}

	void PlayAnimation(){
		animTime -= Time.deltaTime; 
		if(animTime <= 0){
			currentFrame++; 
			animTime += 1/fps;
		}

		// The frame range comes from isAttacked, not from currentAnim.
		if(isAttacked == false){
			currentFrame = Mathf.Clamp(currentFrame, idleMin, idleMax + 1); 
			if(currentFrame > idleMax){
				currentFrame = idleMin; 
			}
		}
		else{
			currentFrame = Mathf.Clamp(currentFrame, attackMin, attackMax + 1); 
			
			if(currentFrame > attackMax){
				currentFrame = attackMin; 
			}
		}
		
		framePosition.y = 1.0F; 
		
		// With 3×3, frame 5 goes 5, 2, ending on column 1, row 2, which gives offset (1/3, 1/3).
		i = currentFrame; 
		while(i > columns){
			framePosition.y += 1.0F; 
			i -= rows;
		}
		framePosition.x = i-1; 

		frameSize = new Vector2(1.0f / columns, 1.0f / rows);
		frameOffset = new Vector2(framePosition.x / columns, 1.0f - (framePosition.y / rows)); 
		renderer.material.SetTextureScale("_MainTex", frameSize);
		renderer.material.SetTextureOffset("_MainTex", frameOffset);
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			// This class never clears isAttacked, so once touched the spider keeps its attack
			// loop.
			isAttacked = true; 
			currentAnim = animAttack;
		}
	}
}
