/*
 * Runs one test per game feature on the scenes that Scenes builds, stepping Engine frame by frame.
 * Scene resets Vikingo's static counters, Time.timeScale and Engine.Quit, because they persist
 * across tests and scene loads. It then plays two frames, so the scripts have run Start. Play
 * holds the given keys for each frame, and with no keys it plays released frames. Durations are
 * counted in frames of 1/60 s, so 300 frames make 5 s at timeScale 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.KeyCode;

// One test a job of the game, played through the example's scenes.
public class JobTests {
	static void Scene (string escena) {
		Vikingo.vidas = 3;
		Vikingo.carnes = 0;
		Time.timeScale = 1;
		Engine.Quit = false;
		Engine.Builder = Scenes.Load;
		Engine.Load (escena);
		// Two frames let Start run and let Viky settle onto the floor before any check.
		Play (2);
	}
	static void Play (int frames, params KeyCode[] teclas) {
		for (; frames > 0; frames--) Engine.Frame (teclas);
	}
	static GameObject Find (string nombre) => GameObject.Find (nombre);
	static Transform Viky => Find ("Viky").transform;
	static void Poner (float x) { Viky.position = new Vector3 (x, -1.5f); }
	static Game_Controller Controller => Find ("Game_Controller").GetComponent<Game_Controller> ();

	[Fact]
	public void Splash_loads_the_menu_after_five_seconds () {
		Scene ("GGJ");
		Play (288);
		Assert.Equal ("GGJ", Engine.Scene);
		Play (20);
		Assert.Equal ("0", Engine.Scene);
	}

	[Fact]
	public void Play_button_resets_the_counters_and_starts_the_level () {
		Scene ("0");
		Vikingo.vidas = 1;
		Vikingo.carnes = 4;
		Assert.True (Scenes.Click ("Load_escene_1"));
		Assert.Equal ("1", Engine.Scene);
		Assert.Equal (3, Vikingo.vidas);
		Assert.Equal (0, Vikingo.carnes);
	}

	/// <summary>
	/// Holds the key for 31 frames and plays one released frame, then returns the change in x; on
	/// normal floor this is expected to be 2.5 to two decimals.
	/// </summary>
	static float Andar (KeyCode tecla) {
		float x = Viky.position.x;
		Play (31, tecla);
		Play (1);
		return Viky.position.x - x;
	}

	[Fact]
	public void Viky_walks_with_the_camera_and_faster_on_Piso_lizo () {
		Scene ("1");
		var camara = Find ("Main Camera").transform;
		float d = Andar (D);
		Assert.Equal (2.5f, d, 2);
		Assert.Equal (Viky.position.x, camara.position.x, 3);
		Assert.Equal (-d, Andar (A), 3);
		Assert.Equal (-1, Viky.localScale.x);
		Assert.Equal (0, camara.position.x, 3);
		// x 70 lies on Piso_lizo, which runs from 58 to 90, where the same walk should cover three
		// times the distance.
		Poner (70);
		Play (2);
		Assert.Equal (3 * d, Andar (D), 2);
	}

	[Fact]
	public void W_jumps_from_the_ground_only () {
		Scene ("1");
		var cuerpo = Find ("Viky").GetComponent<Rigidbody2D> ();
		Play (1, W);
		Play (10);
		Assert.True (Viky.position.y > -1f);
		float vy = cuerpo.velocity.y;
		// Pressing W in mid-air must not jump again, so the upward speed keeps falling.
		Play (2, W);
		Assert.True (cuerpo.velocity.y < vy);
		// A press jumps at any point of the 0.02 s physics step.
		for (int i = 0; i < 6; i++) {
			// Each cycle of 121 + 1 + 5 frames is 2.1167 s, not a whole number of 0.02 s steps, so
			// the six presses land at different phases of the physics step.
			Play (121);
			Play (1, W);
			Play (5);
			Assert.True (cuerpo.velocity.y > 0);
		}
	}

	[Fact]
	public void Attack_swaps_the_colliders_and_kills_the_enemy () {
		Scene ("1");
		// At 1.5 apart, the two 1-wide bodies are 0.5 apart and do not touch, but the 2.5-wide
		// attack box reaches: 1.25 + 0.5 = 1.75 is at least 1.5.
		Poner (Find ("Enemigo").transform.position.x - 1.5f);
		Play (2, Space);
		Assert.False (Find ("Viky").GetComponent<BoxCollider2D> ().enabled);
		Assert.True (Viky.FindChild ("Colisionador_secundario").GetComponent<BoxCollider2D> ().enabled);
		Assert.Null (Find ("Enemigo"));
		Assert.NotNull (Find ("Carne(Clone)"));
		Assert.Equal (3, Vikingo.vidas);
	}

	[Fact]
	public void Touching_meat_takes_it () {
		Scene ("1");
		Poner (8);
		Play (2);
		Assert.Equal (1, Vikingo.carnes);
		Assert.Equal ("1/5", Controller.Carnes.text);
		// Meat was placed at x 8, 40 and 75; taking the one at 8 leaves two.
		Assert.Equal (2, Engine.Live ().FindAll (g => g.tag == "Carne").Count);
	}

	[Fact]
	public void Enemy_patrols_and_hurts_Viky_unarmed () {
		Scene ("1");
		var enemigo = Find ("Enemigo").transform;
		float min = 99, max = 0;
		for (int i = 0; i < 300; i++) {
			Play (1);
			min = System.Math.Min (min, enemigo.position.x);
			max = System.Math.Max (max, enemigo.position.x);
		}
		// Over 300 frames (5 s) the enemy, starting at x 17, should patrol between about 14 and
		// 21.
		Assert.InRange (max, 21f, 21.1f);
		Assert.InRange (min, 13.9f, 14f);
		// At 1 apart the two 1-wide boxes touch (1 is within 1 + 0.01), so the unarmed contact
		// costs a life.
		Poner (enemigo.position.x - 1);
		Play (1);
		Assert.Equal (2, Vikingo.vidas);
		Assert.True (Find ("Viky").GetComponent<Animator> ().valores["Golp"]);
		Play (50);
		Assert.NotNull (Find ("Viky"));
		Play (5);
		// Viky should disappear between 50 and 55 frames after the hit, and the life count should
		// stay at 2.
		Assert.Null (Find ("Viky"));
		Assert.Equal (2, Vikingo.vidas);
	}

	[Fact]
	public void Squirrel_waits_for_Viky_and_dies_at_the_third_attack () {
		Scene ("1");
		var ardilla = Find ("Ardilla").transform;
		Play (30);
		Assert.Equal (105, ardilla.position.x);
		Poner (96);
		Play (30);
		Assert.True (ardilla.position.x < 104.6f);
		Poner (ardilla.position.x - 1.5f);
		for (int golpe = 1; golpe <= 3; golpe++) {
			Assert.NotNull (Find ("Ardilla"));
			Play (2, Space);
			// A released frame between presses is needed because GetKeyDown only fires when the
			// key was not held in the frame before.
			Play (golpe < 3 ? 2 : 0);
		}
		Assert.Null (Find ("Ardilla"));
		Assert.NotNull (Find ("Carne(Clone)"));
		Assert.Equal (3, Vikingo.vidas);
	}

	[Fact]
	public void A_fall_costs_a_life_and_Viky_respawns_at_the_start () {
		Scene ("1");
		var camara = Find ("Main Camera").transform;
		camara.position = new Vector3 (50, 0, -10);
		// x 56.5 is in the floorless gap between 55 and 58; the camera is moved first so the test
		// can see the respawn put it back at (0, 0, -10).
		Poner (56.5f);
		Play (100);
		Assert.Equal (2, Vikingo.vidas);
		Assert.Null (Find ("Viky"));
		var clon = Interscript_Objets_Translate_Controller.Obtener_Componente<Vikingo_Move> ("Viky(Clone)");
		Assert.Equal (0, clon.transform.position.x);
		// The clone's fields must point into the clone's own hierarchy and shared scene objects,
		// as Instantiate remaps them.
		Assert.Same (clon.transform, clon.transf.parent);
		Assert.Same (camara, clon.camara.transform);
		Assert.Equal (Controller.sonidos_a_pasar, clon.sonidos_Player);
		Assert.Equal (new Vector3 (0, 0, -10), camara.position);
		Assert.Null (Interscript_Objets_Translate_Controller.Obtener_Componente<Vikingo_Move> ("nadie"));
	}

	[Fact]
	public void Lives_show_as_text_and_icons () {
		Scene ("1");
		Vikingo.vidas = 2;
		Play (1);
		Assert.Equal ("Vidas: 2", Controller.Vidas.text);
		Assert.NotNull (Find ("vida_1"));
		Vikingo.vidas = 1;
		Play (1);
		Assert.Null (Find ("vida_1"));
		Assert.NotNull (Find ("vida_2"));
	}

	[Fact]
	public void No_lives_left_is_game_over () {
		Scene ("1");
		Vikingo.vidas = 0;
		Play (2);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("GameOver", Engine.Scene);
		// Click still works at timeScale 0 because Frame applies a pending scene load whatever the
		// time.
		Assert.NotNull (Find ("video"));
		Assert.True (Scenes.Click ("Load_escene_1"));
		Assert.Equal ("1", Engine.Scene);
		Assert.Equal (3, Vikingo.vidas);
	}

	[Fact]
	public void Pause_menu_stops_resumes_restarts_and_quits () {
		Scene ("1");
		Assert.False (Scenes.Click ("Renaudar"));
		Assert.True (Scenes.Click ("Pause"));
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("pause"));
		Assert.True (Scenes.Click ("Renaudar"));
		Assert.Equal (1, Time.timeScale);
		// The pause button's Reiniciar must be hidden again; scene 2 also has an object named
		// Reiniciar, so this checks only the button.
		Assert.Null (Find ("Reiniciar"));
		Scenes.Click ("Pause");
		Vikingo.vidas = 1;
		Vikingo.carnes = 2;
		Assert.True (Scenes.Click ("Reiniciar"));
		// Scene 2 then loads scene 1 on the next frame, with the counters reset.
		Assert.Equal ("2", Engine.Scene);
		Play (1);
		Assert.Equal ("1", Engine.Scene);
		Assert.Equal (3, Vikingo.vidas);
		Assert.Equal (0, Vikingo.carnes);
		Play (1);
		Scenes.Click ("Pause");
		Assert.True (Scenes.Click ("Quit"));
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void Five_pieces_of_meat_reach_either_ending () {
		Scene ("1");
		Vikingo.carnes = 5;
		Play (1);
		Assert.True (Scenes.Click ("final_2"));
		Assert.Equal ("Has obtenido el poder de los dioses", Controller.mensaje_final.text);
		Scene ("1");
		Vikingo.carnes = 4;
		// Four meats plus the one at x 8 makes five, which ends the level through play.
		Poner (8);
		Play (2);
		Assert.False (Find ("Viky").GetComponent<Vikingo_Move> ().enabled);
		Assert.False (Find ("Viky").GetComponent<Animator> ().enabled);
		int fuerza = Vikingo.fuerza;
		Assert.True (Scenes.Click ("final_1"));
		Assert.Equal (fuerza + 1, Vikingo.fuerza);
		Assert.Equal ("Has obtenido mas fuerza -> fuerza = " + Vikingo.fuerza, Controller.mensaje_final.text);
		Assert.Null (Find ("final_2"));
		Play (290);
		Assert.Equal ("1", Engine.Scene);
		Play (20);
		// From the click, 290 frames keeps scene 1 and 310 frames reaches Final; Quit then comes
		// between 460 and 490 frames later.
		Assert.Equal ("Final", Engine.Scene);
		Play (460);
		Assert.False (Engine.Quit);
		Play (30);
		Assert.True (Engine.Quit);
	}
}
