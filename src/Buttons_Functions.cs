/*
 * Resets the static lives and meat counters, then loads scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons_Functions : MonoBehaviour {

	public void Load_escene_1(){
		Vikingo.vidas = 3;	
		Vikingo.carnes = 0;
		SceneManager.LoadScene ("1");
	}

}
