/*
 * Plain per-cube data read by Cube: codes, connection, timer values, and health starting at one.
 */
using UnityEngine;

public class CubeInfo{
	public string cubeRealCode;
	public string cubeCode;
	public int cubeNumber;
	public bool cubeConnected;
	public string cubeConnectedCode;
	public int cubeConnectedNumber;
	public bool isTimer;
	public float totalTime;
	public float timeRemain;
    public int health = 1;
}
