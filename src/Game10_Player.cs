/*
 * The player whose lives Game10_Bomb.Hit sets to 0.
 */
using UnityEngine;

public class Game10_Player : MonoBehaviour {

	public int lives;
}
