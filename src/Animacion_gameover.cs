using UnityEngine;

public class Animacion_gameover : MonoBehaviour {
	public GameObject video;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the video object is forced back on even if something else turns it
		// off.
		video.SetActive(true);
}
}
