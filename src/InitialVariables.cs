/*
 * Static speed settings and counters shared across the game; only the two defaults are set here.
 */
using UnityEngine;

public class InitialVariables
{
	public static float _speedNormal;
	public static float _speedMax;
	public static float _speedToMax;
	public static int _numberTurnsForUpSpeed;
	public static int _numberTurnsUpSpeed = 0;
	public static bool _useDownSpeed = false;
}
