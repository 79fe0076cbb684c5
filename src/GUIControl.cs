/*
 * Holds one static kill counter that starts at 1.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour {

	public static int killCounter = 1;
}
