/*
 * Finds a GameObject by exact name and returns its component of type T, logging a message and
 * returning null when no object matches.
 */
using UnityEngine;

public class Interscript_Objets_Translate_Controller : MonoBehaviour {
	public static T Obtener_Componente<T>(string nombre_GameObject) where T : Component {
		GameObject objeto = GameObject.Find(nombre_GameObject);
		if (objeto != null) {
						return objeto.GetComponent<T> ();
				} else {
						Debug.Log ("error, no se ha encontrado el GameObject con el nombre " + nombre_GameObject);
						return null;
				}
	}
}
