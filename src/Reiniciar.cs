using UnityEngine;
using UnityEngine.SceneManagement;

public class Reiniciar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Loads scene "1" as soon as this scene starts.
	SceneManager.LoadScene("1");
	}
	
}
