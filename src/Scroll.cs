using UnityEngine;

public class Scroll : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Moves left at the shared game speed; stops when GAMESPEED is 0.
		transform.Translate(Vector3.left * Time.deltaTime * Menu.GAMESPEED);
	}

	void OnTriggerEnter(Collider c){
		// Matches by object name, not tag.
		if(c.gameObject.name == "Destroy"){
			Destroy (gameObject);
		}
	}

}
