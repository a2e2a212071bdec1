using UnityEngine;

public class Obstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision c){
		// Only the player dies; poo pieces and other bodies that collide are let be.
		Player player = c.gameObject.GetComponent<Player>();
		if (player != null){
			player.KillPlayer();
			Debug.Log ("dead");
		}
	}
}
