/*
 * Static counters shared by every scene; they keep their values across scene loads.
 */
using UnityEngine;
public static class Vikingo {
	public static  int vidas = 3;
	public static int carnes;
	public static int Dios;
	public static int fuerza = 3;
	public static int yo;
	public static int resistencia = 1;
}
