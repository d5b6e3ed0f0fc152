using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main camera's script: receives the messages that the cubes and the store send with
/// Camera.main.SendMessage.
/// </summary>
public class GameController : MonoBehaviour {
	public List<Cube> objects = new List<Cube>(); // the level's cubes
	public AudioSource olumYukariSound; // the dying player going up
	public AudioSource olumAsagiSound; // the dying player coming down
	public GameObject gameOver;
	public TextMesh priceText;
	public GameObject ads;

	/// <summary>
	/// A timer cube that ran out is no longer part of the level.
	/// </summary>
	public void clearCubeFromObjects(string cubeRealCode)
	{
		objects.RemoveAll(cube => cube.cubeInfo.cubeRealCode == cubeRealCode);
	}

	public void playOlumYukariSound()
	{
		olumYukariSound.Play();
	}

	public void playOlumAsagiSound()
	{
		olumAsagiSound.Play();
	}

	/// <summary>
	/// The kill animation has landed.
	/// </summary>
	public void killPlayerAnimation()
	{
		gameOver.SetActive(true);
	}

	public void setLocalizedPrice(string price)
	{
		priceText.text = price;
	}

	public void removeAds()
	{
		ads.SetActive(false);
	}
}
