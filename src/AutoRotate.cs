/*
 * Spins this object every frame around its own local axes, each axis at its own speed.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public float xSpeed;
	public float ySpeed;
	public float zSpeed;

	private Transform myTransform;


	void Start() {
		myTransform = transform;
	}


	void Update() {
		// Speeds are degrees per second times frame time, so ySpeed 90 over a 0.02 s frame turns
		// 1.8 degrees.
		myTransform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
