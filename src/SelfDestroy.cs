using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	float timer = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The 10 second lifetime counts only while playing and starts over in state 3.
		if (Menu.GAMESTATE == 2)
		{
			if( timer <= 0 ) {
				Destroy(gameObject);
			}
			else{
				timer -= Time.deltaTime;
			}
		}
		else if(Menu.GAMESTATE == 3)
		{
			timer = 10;
		}
	}

	void OnAwake(){

	}
}
