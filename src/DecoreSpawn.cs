/*
 * During play (GAMESTATE 2), spawns one of the first three decor prefabs at this position every 3
 * to 6 seconds.
 */
using UnityEngine;

public class DecoreSpawn : MonoBehaviour {

	public GameObject[] Decore;
	float timer;
	int lastObj;
	// Use this for initialization
	void Start () {
		timer = 3.0F;
		lastObj = 3;
	}
	
	// Update is called once per frame
	void Update () {
		if (Menu.GAMESTATE == 2){
		if(timer <= 0){
			int i = Random.Range(0,3);
			// A repeat of the last pick moves to the next index, wrapping from 2 to 0.
			if (i == lastObj){
				i++;
				if (i > 2){
					i = 0;
				}
			}
			Instantiate(Decore[i], transform.position, transform.rotation);
			lastObj = i;
			timer = 3+Random.Range(0F,3F);
		}
		else{
			timer -= Time.deltaTime;
		}
		}
	}
}
