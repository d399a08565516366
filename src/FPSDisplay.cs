/*
 * Shows frames per second, frame time in milliseconds and elapsed time on the required label,
 * smoothing each frame's delta with a 0.1 moving-average factor.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class FPSDisplay : MonoBehaviour
{

	private UILabel label;

	private float deltaTime = 0.0f;
	float msec;
	float fps;

	void Start()
	{
		label = GetComponent<UILabel>();
	}

	void Update()
	{
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		msec = deltaTime * 1000.0f;
		fps = 1.0f / deltaTime;
		label.text = string.Format("{0:0.} fps ({1:0.0} ms)\n{2}", fps, msec, Time.time);
	}
}
