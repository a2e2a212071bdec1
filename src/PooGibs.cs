using UnityEngine;

public class PooGibs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision c){
		if (c.gameObject.tag == "Poo"){
			// Stops pieces tagged "Poo" from colliding with this one after their first contact.
			Physics.IgnoreCollision(collider,c.collider);
		}
	}
}
