/*
 * Builds each scene for Engine.Load by creating GameObjects, attaching the game's components and
 * filling their fields, as the Unity scenes would. Each button is an entry in botones, from its
 * name to the action it runs, plus a GameObject of the same name. That object starts hidden unless
 * asked otherwise, so Click works only once the game's scripts have shown it. Load empties botones
 * before building, so buttons from the previous scene cannot be clicked, and an unknown scene name
 * builds nothing. The level scene makes floors on layer 8, the player, enemies, meat and the
 * controller, and links them through fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host's part: makes each scene's objects with the game's scripts, as the Unity scenes would.
public static class Scenes {
	/// <summary>
	/// Filled again by every Load; Program checks it to tell button names from key lines.
	/// </summary>
	public static Dictionary<string, Action> botones = new Dictionary<string, Action> ();
	/// <summary>
	/// A half turn about y: through Quaternion.Girar it maps (1, 0, 0) to (-1, 0, 0), so Translate
	/// on these objects moves along -x for a positive x.
	/// </summary>
	static readonly Quaternion vuelta = new Quaternion (0, 1, 0, 0);
	/// <summary>
	/// Floors go on this layer, and Viky's ground mask is 1 &lt;&lt; 8 = 256, so OverlapCircle only
	/// finds floors.
	/// </summary>
	const int capa_piso = 8;

	public static void Load (string escena) {
		botones.Clear ();
		switch (escena) {
		case "GGJ": new GameObject ("GGJ").AddComponent<GGJ> (); break;
		case "0": Menu (); break;
		case "1": Nivel (); break;
		case "2": new GameObject ("Reiniciar").AddComponent<Reiniciar> (); break;
		case "GameOver":
			// The hidden "video" object is handed to the game-over script, which decides when it
			// appears; the menu's play button is built with it.
			new GameObject ("GameOver").AddComponent<Animacion_gameover> ().video = Oculto ("video");
			Menu (); break;
		case "Final": new GameObject ("Final").AddComponent<final_de_finales> (); break;
		}
	}

	// Clicks a shown button and plays the frame it happens in.
	public static bool Click (string boton) {
		// GameObject.Find skips inactive objects, so a hidden button returns false and its action
		// does not run.
		if (!GameObject.Find (boton)) return false;
		botones[boton] ();
		// The extra frame lets a scene load requested by the action take effect before Click
		// returns.
		Engine.Frame ();
		return true;
	}

	static void Menu () {
		Boton ("Load_escene_1", new GameObject ("Menu").AddComponent<Buttons_Functions> ().Load_escene_1, true);
	}

	static void Nivel () {
		var camara = new GameObject ("Main Camera").AddComponent<Camera> ();
		camara.transform.position = new Vector3 (0, 0, -10);
		Piso ("Piso", -5, 55);
		Piso ("Piso_lizo", 58, 90);
		Piso ("Piso", 90, 130);
		var sonidos = new[] { Oculto ("pasos"), Oculto ("ataque"), Oculto ("caida"), Oculto ("golpe") };
		Viky (camara, sonidos);
		// A second Viky with no camera and null sounds becomes the controller's respawn template;
		// Instantiate copies it through its Transform hierarchy, so destroying it below does not
		// stop respawns.
		var prefab = Viky (null, new GameObject[4]);
		var carne = Carne (0);
		// Prefabs are kept out of the scene.
		UnityEngine.Object.Destroy (prefab);
		UnityEngine.Object.Destroy (carne);
		// With the meat template destroyed, only these three at x 8, 40 and 75 are live.
		Carne (8);
		Carne (40);
		Carne (75);
		var enemigo = Caja ("Enemigo", 17, -2, 1, 1).AddComponent<Enemy_T_Move> ();
		enemigo.transform.localScale = new Vector3 (-1, 1, 1);
		enemigo.carne = carne;
		enemigo.sonido_enmigos = Oculto ("sonido_enemigo");
		var ardilla = Caja ("Ardilla", 105, -2, 1, 1).AddComponent<Ardilla> ();
		ardilla.carne = carne;
		ardilla.sonido_enemigo_ardilla = new[] { Oculto ("ardilla_0"), Oculto ("ardilla_1"), Oculto ("ardilla_2") };
		var gc = new GameObject ("Game_Controller").AddComponent<Game_Controller> ();
		gc.transform.position = new Vector3 (0, -1.5f, 0);
		gc.transform.rotation = vuelta;
		gc.vicky_Respawn = prefab;
		gc.Vidas = Texto ("Vidas");
		gc.Carnes = Texto ("Carnes");
		gc.mensaje_final = Texto ("mensaje_final");
		gc.camara = camara;
		gc.pause = Oculto ("pause");
		gc.botones = new[] { Boton ("Renaudar", gc.Renaudar), Boton ("Reiniciar", gc.Reiniciar), Boton ("Quit", gc.Quit) };
		gc.self_vidas = new[] { Oculto ("vida_1"), Oculto ("vida_2"), Oculto ("vida_3") };
		gc.sonidos_a_pasar = sonidos;
		gc.finales = new[] { Boton ("final_1", gc.final_1), Boton ("final_2", gc.final_2) };
		Boton ("Pause", gc.Pause, true);
	}

	static GameObject Viky (Camera camara, GameObject[] sonidos) {
		// A box 2 high centred at y -1.5 has its bottom at -2.5, the top of every floor, so Viky
		// starts standing.
		var viky = Caja ("Viky", 0, -1.5f, 1, 2);
		viky.transform.rotation = vuelta;
		viky.AddComponent<Animator> ();
		viky.AddComponent<Rigidbody2D> ();
		var pies = new GameObject ("pies");
		// The feet point sits at Viky's bottom edge, where the ground check looks for the floor.
		pies.transform.position = new Vector3 (0, -2.5f);
		pies.transform.parent = viky.transform;
		var ataque = Caja ("Colisionador_secundario", 0, -1.5f, 2.5f, 2);
		ataque.transform.parent = viky.transform;
		// The wider attack box starts disabled; the tests expect attacking to enable it and
		// disable Viky's own box.
		ataque.GetComponent<BoxCollider2D> ().enabled = false;
		var mover = viky.AddComponent<Vikingo_Move> ();
		mover.camara = camara;
		mover.fuerza_salto = 7;
		mover.transf = pies.transform;
		mover.piso_l = new LayerMask { value = 1 << capa_piso };
		mover.sonidos_Player = sonidos;
		return viky;
	}

	static GameObject Caja (string nombre, float x, float y, float ancho, float alto) {
		var g = new GameObject (nombre);
		g.transform.position = new Vector3 (x, y);
		g.AddComponent<BoxCollider2D> ().size = new Vector3 (ancho, alto);
		return g;
	}
	static void Piso (string nombre, float desde, float hasta) {
		// Centre and width come from the two ends: Piso_lizo from 58 to 90 is 32 wide at x 74, and
		// the gap from 55 to 58 has no floor.
		Caja (nombre, (desde + hasta) / 2, -3, hasta - desde, 1).layer = capa_piso;
	}
	static GameObject Carne (float x) {
		// At y -2.25 with height 0.5 the meat rests on the floor top at -2.5.
		var carne = Caja ("Carne", x, -2.25f, 0.5f, 0.5f);
		carne.tag = "Carne";
		return carne;
	}
	static GameObject Oculto (string nombre) {
		var g = new GameObject (nombre);
		g.SetActive (false);
		return g;
	}
	static Text Texto (string nombre) => new GameObject (nombre).AddComponent<Text> ();
	static GameObject Boton (string nombre, Action accion, bool visible = false) {
		botones[nombre] = accion;
		var g = new GameObject (nombre);
		g.SetActive (visible);
		return g;
	}
}
