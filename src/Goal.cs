using UnityEngine;

/// <summary>
/// Holds the sequence number a spawner gives each goal; Player reads it as the score.
/// </summary>
public class Goal : MonoBehaviour {

	public int goalId;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
