/*
 * When a flying pencil enters this fruit's trigger, the fruit stops animating, carries the pencil
 * as a child, falls with a push, is destroyed after 1.5 seconds, and asks GamePlayManager to score
 * and queue the next round.
 */
using UnityEngine;

public class PineApple : MonoBehaviour {
	public AudioClip sound;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log (other.gameObject.tag);
		Debug.Log (!other.gameObject.GetComponent<Rigidbody2D> ().isKinematic);
		// A kinematic pencil is one not yet fired or already stuck, so only a pencil in flight
		// scores.
		if (other.gameObject.tag == "pencil" && !other.gameObject.GetComponent<Rigidbody2D>().isKinematic) {
			gameObject.GetComponent<Animator> ().Stop ();
			other.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			gameObject.GetComponent<BoxCollider2D> ().isTrigger = false;
			other.gameObject.transform.parent = gameObject.transform;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
			gameObject.GetComponent<Rigidbody2D> ().AddForceAtPosition (new Vector2(30,50),new Vector2(0,0.5f));
			Destroy (gameObject, 1.5f);
			GamePlayManager.instance.Init();
			gameObject.GetComponent<PineApple> ().enabled = false;
			if (GamePlayManager.instance.soundOn) {
				SoundManager.instance.PlaySingle (sound);
			}
		}
	}
}
