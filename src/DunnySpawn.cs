/*
 * During play, spawns a dunny at a random height about every 1.1 seconds and numbers each one's
 * Goal with a count that resets after death.
 */
using UnityEngine;

public class DunnySpawn : MonoBehaviour {

	public GameObject dunny;
	float timer;
	public GameObject goal;
	public int goalCount;
	// Use this for initialization
	void Start () {
		timer = 0;
		goalCount = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Menu.GAMESTATE == 2)
		{
			if(timer <= 0){
				// Adds the overshoot twice, so a timer of -0.02 becomes 1.06.
				timer += (timer+1.1F);
				Vector3 offset = new Vector3(0, Random.Range(-1.37F,2.24F),0);
				goal = Instantiate(dunny, transform.position + offset, transform.rotation) as GameObject;
				goal.GetComponentInChildren<Goal>().goalId = goalCount;
				goalCount++;
			}
			else{
				timer -= Time.deltaTime;
			}
		}

		if (Menu.GAMESTATE == 3)
		{
			goalCount = 1;
		}
	}
}
