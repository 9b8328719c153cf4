/*
 * Shows one of eight pickup icons by moving the material's main texture to a cell chosen by
 * powerUpId. When a Player-tagged collider enters, it raises the matching counter on the linked
 * Player and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public int powerUpId;
	/// <summary>
	/// This class never sets it, so it must already point at a Player when a trigger fires.
	/// </summary>
	public Player player;

	// Use this for initialization
	void Start () {
		// Ids 1–4 use the top half (y 0.5) and ids 5–8 the bottom half (y 0), with x stepping by
		// 0.25, so id 6 gives (0.25, 0). Any other id keeps the material's own offset.
		if(powerUpId == 1) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.5f));
		}
		else if(powerUpId == 2) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.25f,0.5f));
		}
		else if(powerUpId == 3) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0.5f));
		}
		else if(powerUpId == 4) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.75f,0.5f));
		}
		else if(powerUpId == 5) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));
		}
		else if(powerUpId == 6) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.25f,0));
		}
		else if(powerUpId == 7) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		}
		else if(powerUpId == 8) {
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.75f,0));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			// Each counter caps at 3: when the counter is full no branch matches, and the pickup
			// stays in the scene.
			if(player.item_r < 3 && powerUpId == 1) {
				player.item_r++;
				Destroy(gameObject);			
			}
			else if(player.item_g < 3 && powerUpId == 2) {
				player.item_g++;
				Destroy(gameObject);			
			}
			else if(player.item_b < 3 && powerUpId == 3) {
				player.item_b++;
				Destroy(gameObject);			
			}
			else if(player.item_candy_normal < 3 && powerUpId == 4) {
				player.item_candy_normal++;
				Destroy(gameObject);			
			}
			else if(player.item_candy_super < 3 && powerUpId == 5) {
				player.item_candy_super++;
				Destroy(gameObject);			
			}
			else if(player.item_toy_low < 3 && powerUpId == 6) {
				player.item_toy_low++;
				Destroy(gameObject);			
			}
			else if(player.item_toy_normal < 3 && powerUpId == 7) {
				player.item_toy_normal++;
				Destroy(gameObject);			
			}
			else if(player.item_toy_super < 3 && powerUpId == 8) {
				player.item_toy_super++;
				Destroy(gameObject);			
			}

		}

	}

}
