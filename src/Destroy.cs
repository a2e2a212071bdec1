using UnityEngine;

public class Destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Destroys anything tagged "Floor" that enters this trigger.
	/// </summary>
	void OnTriggerEnter(Collider c){
		if(c.gameObject.tag == "Floor"){
			Destroy(c.gameObject);
		}
	}
}
