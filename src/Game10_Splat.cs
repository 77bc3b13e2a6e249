/*
 * Fades a splat mark out and then removes it.
 */
using UnityEngine;

public class Game10_Splat : MonoBehaviour 
{
	public GameObject mesh;
	Color color;
	public float destroySpeed = 0.2f;
	// Use this for initialization
	void Start () 
	{
		color = mesh.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The -= writes the lower alpha back into the cached color, so alpha falls by destroySpeed
		// each second; starting from 1 at the default 0.2, the fade takes 5 s.
		mesh.renderer.material.color = new Color(color.r, color.g, color.b, color.a -= destroySpeed *Time.deltaTime);
		if(color.a <= 0)
		{
			Destroy(gameObject);
		}
	}
}
