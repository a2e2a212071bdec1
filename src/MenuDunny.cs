/*
 * Glides the menu dunny to a fixed point for each of GAMESTATE 0 and 1, and fires its animation
 * trigger every 10 to 20 seconds.
 */
using UnityEngine;

public class MenuDunny : MonoBehaviour {

	public Vector3 targetVect;
	Vector3 startPoint;
	float startTime;
	public static bool menuExit = true;
	float duration = 1.0F;
	float timer = 5.0F;
	public Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		targetVect = new Vector3(0.08153009F,2.629205F,-4.0947F);
		startPoint = transform.position;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		if (Menu.GAMESTATE == 0){
			// Menu sets menuExit on each state change, which restarts the glide from the current
			// position.
			if (menuExit){
				targetVect = new Vector3(0.08153009F,2.629205F,-4.0947F);
				startPoint = transform.position;
				startTime = Time.time;
				menuExit = false;
			}
			// Lerp clamps t at 1, so after one second the object rests at the target.
			transform.position = Vector3.Lerp (startPoint, targetVect, (Time.time - startTime)/duration);

		}
		if (Menu.GAMESTATE == 1){

			if(menuExit){
				startPoint = transform.position;
				startTime = Time.time;
				targetVect = new Vector3(6.0F, 2.46961F, -4.0947F);
				menuExit = false;
			}
			transform.position = Vector3.Lerp(startPoint, targetVect, (Time.time - startTime)/duration);
		}

		if(timer <= 0){
			anim.SetTrigger("Dunny");
			timer += Random.Range(10F,20F);

		}
		else{
			timer -= Time.deltaTime;
		}
	}
}
