/*
 * The spawner type of the buttonSpawner fields in Arcade and Classic; it holds nothing yet.
 */
using UnityEngine;

public class Game10_SpawnFruit : MonoBehaviour {
}
