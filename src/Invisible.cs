using UnityEngine;

public class Invisible : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// If accessing guiTexture throws, the renderer is hidden instead.
		try { guiTexture.enabled=false; }
		catch { renderer.enabled=false; }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
