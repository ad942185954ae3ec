/*
 * Shakes the camera while the shared static shake timer is positive. For example, shake 0.5 with
 * decreaseFactor 1 lasts about half a second; then the start position returns.
 */
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
	public static float shake = 0;
	private Vector3 originalPos;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	void Start()
	{
		originalPos = transform.localPosition;
	}
	void Update()
	{
		if (shake > 0)
		{
			transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0.0f;
			transform.localPosition = originalPos;
		}
	}
}
