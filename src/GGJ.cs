using UnityEngine;
using UnityEngine.SceneManagement;

public class GGJ : MonoBehaviour {
	private float x;
	// Use this for initialization
	void Start () {
		// Splash scene: moves on to scene "0" after five seconds.
		Invoke ("cambio_layer", 5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void cambio_layer(){
		SceneManager.LoadScene ("0");
	}
}
