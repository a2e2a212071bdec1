/*
 * Drives the launched player. On start it shoots upward in a burst of poo pieces. Each tap plays a
 * random sound, resets the rise, adds random spin and sprays more pieces. An Obstacle trigger
 * kills it once and a Goal trigger reports that goal's id to Menu.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	bool alive;
	public float jumpForce;
	public float fallSpeed;
	public GameObject[] bigSharts;
	public GameObject[] littleSharts;
	public GameObject corny;
	public float shitSplosion;
	public Menu menu;
	public AudioClip[] farts;

	void OnAwake(){

	}


	// Use this for initialization
	void Start () {
		// Needs a scene object named Menu that has a Menu component.
		menu = GameObject.Find("Menu").GetComponent<Menu>();
		alive = true;
		// The launch is 1.8 times a normal tap jump.
		rigidbody.velocity = Vector3.up*jumpForce * 1.8F;
		// Starting i at 0 to 2 gives 8 to 10 small pieces.
		for (int i = Random.Range(0,3); i < 10; i++){
			// Integer Random.Range excludes its upper bound, so this picks littleSharts 0 to 3,
			// and bigSharts picks 0 to 2.
			GameObject sharty = Instantiate(littleSharts[Random.Range(0,4)],corny.transform.position,corny.transform.rotation) as GameObject;
			sharty.transform.Rotate(0,0,Random.Range(0F,360F));
			sharty.rigidbody.AddRelativeForce(Vector3.up * shitSplosion * 3);
		}

		for (int i = 0; i < 5; i++){
			GameObject sharty = Instantiate(bigSharts[Random.Range(0,3)],corny.transform.position,corny.transform.rotation) as GameObject;
			sharty.transform.Rotate(0,0,Random.Range(0F,360F));
			sharty.rigidbody.AddRelativeForce(Vector3.up * shitSplosion * 1.5F);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) || Input.GetButtonDown("Fire1")){
			audio.PlayOneShot(farts[Random.Range(0,3)],0.8F);
			// Velocity is replaced rather than added, so every tap gives the same rise however
			// fast the player is falling.
			rigidbody.velocity = Vector3.up*jumpForce;
			int direction = Random.Range(0,2);
			int torque = Random.Range (20,80);
			if (direction == 0){
				rigidbody.AddRelativeTorque(Vector3.forward * torque);
			} else{
				rigidbody.AddRelativeTorque(Vector3.back * torque);
			}
			// Gives 1 to 3 pieces per tap.
			for (int i = Random.Range(0,3); i < 3; i++){
				GameObject sharty = Instantiate(littleSharts[Random.Range(0,4)],corny.transform.position,corny.transform.rotation) as GameObject;
				sharty.transform.Rotate(0,0,Random.Range(0F,360F));
				sharty.rigidbody.AddRelativeForce(Vector3.up * shitSplosion);
			}
		}
	}

	void FixedUpdate(){

	}

	public void KillPlayer(){
		// alive makes PlayerDead run only once, even if more hits arrive before the object is
		// removed.
		if (alive){
			for (int i = 0; i < 5; i++){
				GameObject sharty = Instantiate(bigSharts[Random.Range(0,3)],corny.transform.position,corny.transform.rotation) as GameObject;
				sharty.transform.Rotate(0,0,Random.Range(0F,360F));
				sharty.rigidbody.AddRelativeForce(Vector3.up * shitSplosion * 1.5F);
			}
			for (int i = 0; i < 7; i++){
				GameObject sharty = Instantiate(littleSharts[Random.Range(0,4)],corny.transform.position,corny.transform.rotation) as GameObject;
				sharty.transform.Rotate(0,0,Random.Range(0F,360F));
				sharty.rigidbody.AddRelativeForce(Vector3.up * shitSplosion);
			}
			alive = false;
			menu.PlayerDead();
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider c){
		if(c.gameObject.tag == "Obstacle"){
			KillPlayer();
		}
		else if(c.gameObject.tag == "Goal")
		{
			menu.AddScore(c.gameObject.GetComponentInChildren<Goal>().goalId);
		}
	}


}
