/*
 * Pulses the text's alpha between 0 and 1, about 1.6 times a second.
 */
using UnityEngine;

public class TextBlink : MonoBehaviour
{
	public TextMesh text;
	
	void Update ()
	{
		Color color = text.color;
		color.a = Mathf.Sin(Time.time * 10) / 2 + 0.5f;
		text.color = color;
	}
}
