/*
 * Shakes the main camera sideways. CameraEffect starts the Shake coroutine, which swings the
 * camera's local x along a sine wave of shrinking width and then puts x back where it was at Start.
 */
using UnityEngine;
using System.Collections;

public class ShakeEffect : MonoBehaviour 
{	
	float originalPosition;

	// Use this for initialization
	void Start ()
	{
		originalPosition = Camera.mainCamera.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CameraEffect()
	{
		// Started by name, so Unity's StopCoroutine("Shake") can stop it.
		StartCoroutine("Shake");
		
	}
	
	public IEnumerator Shake()
	{
		float startingShakeDistance = 0.8f;
		float decreasePercentage = 0.5f;
		
		float shakeSpeed = 55.0f;
		float numberOfShakes = 3;
		
		float hitTime = Time.time;
		float shakeCounter = numberOfShakes;
		float shakeDistance = startingShakeDistance;
		 
		while (shakeCounter > 0)
		{
			float timer = (Time.time - hitTime) * shakeSpeed;
			Camera.mainCamera.transform.localPosition = new Vector3(originalPosition + Mathf.Sin(timer) * shakeDistance, Camera.mainCamera.transform.localPosition.y, Camera.mainCamera.transform.localPosition.z);
			
			// At speed 55, timer passes 2π after about 0.114 s, which is one full swing. Each such
			// cycle halves the distance (0.8, then 0.4, then 0.2), so the three cycles last about
			// a third of a second.
			if (timer > Mathf.PI * 2)
			{
				hitTime = Time.time;
				shakeDistance *= decreasePercentage;
				shakeCounter -= 1;
			}
			yield return 0;
		}
		 
		Camera.mainCamera.transform.localPosition = new Vector3(originalPosition,  Camera.mainCamera.transform.localPosition.y, Camera.mainCamera.transform.localPosition.z);
	}
}
