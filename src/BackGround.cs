using UnityEngine;

/// <summary>
/// Loops two background tiles: once this one scrolls to x = -50 or less it jumps to 50 units right
/// of the other tile.
/// </summary>
public class BackGround : MonoBehaviour {
	
	Vector3 pos; 
	public Transform otherBg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		pos = transform.position;
		if (pos.x <= -50) {
			transform.position = otherBg.position + new Vector3(50,0,0);
		}
	}
}
