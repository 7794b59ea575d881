/*
 * Drives an enemy that slides left while the player is at x 95 or beyond, and snaps back to its
 * start point otherwise. On contact, whichever of the player's two colliders is enabled decides
 * the outcome. The main one costs the player a shared life. The attack one costs this enemy one of
 * its three lives and drops meat on the last.
 */
using UnityEngine;
public class Ardilla : MonoBehaviour {
	public GameObject carne;
	public GameObject[]sonido_enemigo_ardilla;
	private Animator anim;
	private int vidas = 3;
	private GameObject viky;
	private Vector3 posicion_original = new Vector3();
	// Use this for initialization
	void Start () {
		posicion_original = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		viky = GameObject.Find ("Viky");	
		if (viky == null) {
			viky = GameObject.Find ("Viky(Clone)");
		}
		if (viky) {
			// Exactly 95 takes this branch, so the reset below only runs when the player is
			// strictly left of 95.
			if (viky.gameObject.transform.position.x >= 95f) {
					sonido_enemigo_ardilla [0].SetActive (true);
					transform.Translate (Vector3.left * Time.deltaTime);
			}  else if (viky.gameObject.transform.position.x <= 95f) {
					sonido_enemigo_ardilla [0].SetActive (true);
					transform.position = posicion_original;
			}
		}
	}
	void OnCollisionEnter2D(Collision2D colision){
		if (!colision.gameObject.GetComponent<Vikingo_Move> ()) return;
		if (colision.gameObject.GetComponent<BoxCollider2D> ().enabled) {
			anim = colision.gameObject.GetComponent<Animator>();
			Debug.Log ("esta en en collider principal");
			anim.SetBool ("Golp", true);
			Vikingo.vidas = Vikingo.vidas-1;
			colision.gameObject.SendMessage("destruir",5f, SendMessageOptions.DontRequireReceiver);
			sonido_enemigo_ardilla [1].SetActive (true);
			// apagar turns every sound object back off after 0.6 seconds, so each one can be
			// activated again on a later hit.
			Invoke ("apagar", 0.6f);}

		if (colision.gameObject.transform.FindChild ("Colisionador_secundario").GetComponent<BoxCollider2D> ().enabled) {
				Debug.Log ("esta en en collider secundario");	
			sonido_enemigo_ardilla [2].SetActive (true);
			vidas = vidas - 1;
			if (vidas <= 0) {
				Instantiate (carne, this.transform.position, this.transform.rotation);
				Destroy (this.gameObject);
				Invoke ("apagar", 0.6f);
			}

		}
	
	}
	void apagar(){
		foreach (GameObject sonidos in sonido_enemigo_ardilla) {
			sonidos.SetActive (false);
		}
	}
	
}
