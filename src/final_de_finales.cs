using UnityEngine;

public class final_de_finales : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Ending scene closes the application after eight seconds.
		Invoke ("terminar", 8f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void terminar(){
		Application.Quit ();	
	}
}
