/*
 * Keeps this object's GUIText near the screen's right edge and shows the ping to the first network
 * connection, or curStr if there are none. After that it shows an average frame rate, which is
 * recomputed every updateInterval seconds.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUIText))]
public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accum;

	private int frames;

	private float timeleft;

	public string str = string.Empty;

	public string curStr = string.Empty;

	public virtual void Start()
	{
		// Without a GUIText, the component disables itself so that Update never runs.
		if (!GetComponent<GUIText>())
		{
			this.enabled = false;
		}
		else
		{
			timeleft = updateInterval;
		}
	}

	public virtual void Update()
	{
		Vector2 pixelOffset = GetComponent<GUIText>().pixelOffset;
		pixelOffset.x = Screen.width - 180;
		GetComponent<GUIText>().pixelOffset = pixelOffset;
		Vector2 pixelOffset2 = GetComponent<GUIText>().pixelOffset;
		pixelOffset2.y = 20;
		GetComponent<GUIText>().pixelOffset = pixelOffset2;
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, scaled by timeScale. For example, at 60 fps for 0.5 s, 30
		// frames each add 60, so the average is 60.00.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (Network.connections.Length > 0)
		{
			GetComponent<GUIText>().text = "Ping : " + Network.GetLastPing(Network.connections[0]).ToString();
		}
		else
		{
			GetComponent<GUIText>().text = curStr;
		}
		GetComponent<GUIText>().text = GetComponent<GUIText>().text + "     ";
		if (!(timeleft > 0.0))
		{
			str = (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
		GetComponent<GUIText>().text = GetComponent<GUIText>().text + str;
	}

	public virtual void Main()
	{
		DontDestroyOnLoad(this);
	}
}
