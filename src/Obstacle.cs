using UnityEngine;

public class Obstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision c){
		// Assumes whatever collides carries a Player component.
		c.gameObject.GetComponent<Player>().KillPlayer();
		Debug.Log ("dead");
	}
}
