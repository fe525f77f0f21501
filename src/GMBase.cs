/*
 * Holds scene names and turns a message's first parameter into a string, which is empty when no
 * parameter is given.
 */
using UnityEngine;

public class GMBase : MonoBehaviour {
	//***** SCENES
	public const string MENU = "Menu";
	public const string LEVEL_01 = "Level_01";

	//***** METHODS
	public static string GetString(object[] parameters) {
		if (parameters == null || parameters.Length == 0) return string.Empty;
		return parameters[0].ToString();
	}
}
