/*
 * Shows a 3, 2, 1 countdown by cloning the scene's No3, No2 and No1 objects, keeping each for 50
 * Update frames so the length depends on frame rate. It then sets the manager's pause to 0 and
 * destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class pauser : MonoBehaviour
{
	private int timer = 3;

	private int i;

	private GameObject number;

	private GameObject Manager;

	private manager MS;

	public virtual void Start()
	{
		Manager = GameObject.Find("Manager");
		MS = (manager)Manager.GetComponent(typeof(manager));
	}

	public virtual void Update()
	{
		// After 50 frames the current digit is removed, and the next one is cloned in this same
		// frame because i is back to 0.
		if (i == 50)
		{
			UnityEngine.Object.Destroy(number);
			i = 0;
			timer--;
		}
		if (timer == 3 && i == 0)
		{
			number = GameObject.Find("No3");
			number = (GameObject)UnityEngine.Object.Instantiate(number, new Vector3(0.1f, 2f, 0f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
			number.transform.localScale = new Vector3(-3f, 3f, -1E-05f);
		}
		else if (timer == 2 && i == 0)
		{
			number = GameObject.Find("No2");
			number = (GameObject)UnityEngine.Object.Instantiate(number, new Vector3(0.1f, 2f, 0f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
			number.transform.localScale = new Vector3(-3f, 3f, -1E-05f);
		}
		else if (timer == 1 && i == 0)
		{
			number = GameObject.Find("No1");
			number = (GameObject)UnityEngine.Object.Instantiate(number, new Vector3(0f, 2f, 0f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
			number.transform.localScale = new Vector3(-3f, 3f, -1E-05f);
		}
		if (timer == 0)
		{
			MS.pause = 0;
			UnityEngine.Object.Destroy(gameObject);
		}
		i++;
	}
}
