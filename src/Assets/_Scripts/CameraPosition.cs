/*
 * Keeps the camera three units ahead of kid on x. Inside CamCtrl triggers it also tracks kid on y,
 * and once a FinalCamera trigger is entered it jumps to a fixed final view.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour {

	public GameObject kid;
	private bool onCamCtrl;
	public bool onFinalCamera;

	// Use this for initialization
	void Start () {
		onCamCtrl = false;
		onFinalCamera = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing here clears onFinalCamera, so the fixed view stays.
		if (!onCamCtrl && !onFinalCamera) {
			transform.position = new Vector3 (kid.transform.position.x+3.0f, transform.position.y, transform.position.z);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "FinalCamera") {
			Debug.Log ("Final cam");
			onFinalCamera = true;
			transform.position = new Vector3 (233f, 2.12f, -5.63f);
		}
	}

	void OnTriggerStay(Collider other){
		if (other.tag == "CamCtrl") {
			onCamCtrl = true;
			transform.position = new Vector3 (kid.transform.position.x+3f, kid.transform.position.y+0.8f, transform.position.z);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "CamCtrl") {
			onCamCtrl = false;
		}
	}


}
