/*
 * Spins the object about its own up axis at a speed that three messages set.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]

/// <summary> 
/// Controls the style demo
/// </summary>  
public class tk2dDemoButtonController : MonoBehaviour
{
	/// <summary>
	/// Degrees per second: SpinLeft gives 4, SpinRight gives -4 and StopSpinning gives 0.
	/// </summary>
	float spinSpeed = 0.0f;
	
   	void Update()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft()
	{
		spinSpeed = 4.0f;
	}
	
	void SpinRight()
	{
		spinSpeed = -4.0f;
	}
	
	void StopSpinning()
	{
		spinSpeed = 0.0f;
	}
}
