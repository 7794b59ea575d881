using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays the host: loads "GGJ", then each line is a button's name or the keys held (A, D, W, Space
// joined by +, or -) and how many frames; after each line, one line of what the screen shows.
Engine.Builder = Scenes.Load;
Engine.Load ("GGJ");
for (string linea; !Engine.Quit && (linea = Console.ReadLine ()) != null;) {
	var p = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (p.Length == 0) continue;
	if (Scenes.botones.ContainsKey (p[0])) {
		if (!Scenes.Click (p[0])) {
			Console.WriteLine (p[0] + " no está en pantalla");
			continue;
		}
	} else {
		KeyCode[] teclas;
		int n = 1;
		try {
			teclas = p[0] == "-" ? [] : p[0].Split ('+').Select (t => Enum.Parse<KeyCode> (t, true)).ToArray ();
			if (p.Length > 1) n = int.Parse (p[1]);
		} catch (Exception e) when (e is ArgumentException || e is FormatException) {
			Console.WriteLine ("no entiendo: " + linea);
			continue;
		}
		for (; n > 0 && !Engine.Quit; n--) Engine.Frame (teclas);
	}
	Console.WriteLine (Pantalla ());
}

static string Pantalla () {
	var vivos = Engine.Live ().Where (g => !g.transform.parent).ToList ();
	var textos = vivos.Select (g => g.GetComponent<Text> ()?.text).Where (t => !string.IsNullOrEmpty (t));
	var objetos = vivos.Where (g => !g.GetComponent<Text> ()).Select (g => {
		var p = g.transform.position;
		bool pos = g.tag == "Carne" || g.GetComponent<Camera> () || g.GetComponent<Rigidbody2D> () || g.GetComponent<Enemy_T_Move> () || g.GetComponent<Ardilla> ();
		return pos ? $"{g.name} ({p.x:0.##}, {p.y:0.##})" : g.name;
	});
	var anim = vivos.Find (g => g.name.StartsWith ("Viky"))?.GetComponent<Animator> ().valores?.Where (v => v.Value).Select (v => v.Key);
	return $"[{Engine.Scene}] {string.Join (" | ", textos)} | {string.Join (", ", objetos)} | {string.Join (" ", anim ?? [])}" + (Engine.Quit ? " | el juego ha terminado" : "");
}
