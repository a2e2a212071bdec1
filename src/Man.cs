using UnityEngine;

public class Man : MonoBehaviour {

	public Vector3 targetVect;
	Vector3 startPoint;
	float startTime;
	/// <summary>
	/// Static flag set by Menu to request a new move; the first Update in state 0 or 1 takes it,
	/// starts a one-second lerp from the current position and clears it.
	/// </summary>
	public static bool manEnter = true;
	float duration = 1.0F;

	// Update is called once per frame
	void Update () {

		if (Menu.GAMESTATE == 0 || Menu.GAMESTATE == 1){
			if (manEnter){
				startPoint = transform.position;
				startTime = Time.time;
				// Walks in to its spot for state 1, where the player is launched beside it, and back
				// off the left edge for the title.
				if (Menu.GAMESTATE == 1){
					targetVect = new Vector3(-5.0F, -1.5F, 0);
				}
				else{
					targetVect = new Vector3(-12.0F, -1.5F, 0);
				}
				manEnter = false;
			}
			transform.position = Vector3.Lerp(startPoint, targetVect, (Time.time - startTime)/duration);
		}
	}
}
