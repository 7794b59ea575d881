/*
 * Patrols an enemy back and forth between x 14 and 21 at 3 units per second. Player contact is
 * resolved the same way as for the other enemies: the player's main collider means the player is
 * hit, and the attack collider means this enemy dies and leaves meat.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_T_Move : MonoBehaviour {
	public GameObject carne;
	private Animator anim;
	private Vikingo_Move viky_M;
	private GameObject enemigo_del_malo;
	public GameObject sonido_enmigos;
	private Vector3 enemy_move = new Vector3(3f,0,0);
	private int enchufe = 0;
	void Start () {
	 
	}
	
	// Update is called once per frame

	void Update () {
		transform.Translate (enemy_move * Time.deltaTime);
		// enchufe latches after a turn so the flip happens only once, and it clears only inside 15
		// to 19. For example, after turning at 21 the enemy must reach 19 before the check at 14
		// can fire.
		if (transform.position.x >= 21f && enchufe==0) {
				enemy_move.x = -enemy_move.x;
				transform.localScale += new Vector3 (2f, 0, 0);
				enchufe = 1;
		}
		if (transform.position.x <= 14f && enchufe==0) {
			enemy_move.x = -enemy_move.x;
			transform.localScale += new Vector3 (-2f, 0, 0);
			enchufe = 1;
		}
		if (transform.position.x >= 15f) {
			if (transform.position.x <= 19f) {
				enchufe = 0;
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
		}
		
		if (colision.gameObject.transform.FindChild ("Colisionador_secundario").GetComponent<BoxCollider2D> ().enabled) {
			Debug.Log ("esta en en collider secundario");
			Instantiate (carne, this.transform.position, this.transform.rotation);
			sonido_enmigos.SetActive (true);
			Destroy (this.gameObject);
		}
		
	}
}
