/*
 * Catch zone: a pencil entering it is frozen, moved back to its start, hidden and ends the game;
 * any other object entering is destroyed.
 */
using UnityEngine;

public class TriggerReset : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "pencil") {
			other.gameObject.GetComponent<BoxCollider2D> ().isTrigger = true;
			other.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			// Uses the start position GamePlayManager recorded in its Start.
			other.gameObject.transform.position = GamePlayManager.instance.pencilPosition;
			GamePlayManager.instance.fire = false;
			other.gameObject.SetActive (false);
			GamePlayManager.instance.GameOver ();
		} else {
			Debug.Log (other.name);
			Destroy (other.gameObject);// remove others
		}

	}
}
