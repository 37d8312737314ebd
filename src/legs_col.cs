/*
 * Tracks whether this trigger collider overlaps an object named cap: box.free becomes false on
 * enter and true on exit.
 */
using UnityEngine;

public class legs_col : MonoBehaviour
{
	public boxing box;

	void Start ()
	{
	}

	void OnTriggerEnter (Collider kolizja)
	{
		if(kolizja.gameObject.name == "cap"){
			box.free = false;
			Debug.Log(box.free + " enter");
		}
	}

	void OnTriggerExit (Collider kolizja)
	{
		
		if(kolizja.gameObject.name == "cap"){
			box.free = true;
			Debug.Log("exit");
		}
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
