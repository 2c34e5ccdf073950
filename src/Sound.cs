/*
 * Each frame mutes the attached AudioSource when the saved Sound preference is 1 and unmutes it
 * when it is 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			GetComponent<AudioSource>().mute = false;
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			GetComponent<AudioSource>().mute = true;
		}
	}
}
