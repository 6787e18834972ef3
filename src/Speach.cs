/*
 * Each time the object is enabled, it grows its height from zero to full, holds it for one second,
 * shrinks back and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Speach : BaseClass
{
	void OnEnable()
	{
		StartCoroutine(CoEnable());
	}

	IEnumerator CoEnable()
	{
		tc.localScale = new Vector3(1, 0, 1);

		while(tc.localScale.y < 0.99f)
		{
			yield return 0;
			// Eases about 10*deltaTime of the remaining distance per frame, and snaps to full
			// height once past 0.99 so the loop ends.
			tc.localScale = Vector3.Lerp(tc.localScale, Vector3.one, Time.deltaTime * 10);
		}

		tc.localScale = new Vector3(1, 1, 1);

		yield return new WaitForSeconds(1f);

		while(tc.localScale.y > 0.01f)
		{
			yield return 0;
			tc.localScale = Vector3.Lerp(tc.localScale, new Vector3(1, 0, 1), Time.deltaTime * 10);
		}

		tc.localScale = new Vector3(1, 0, 1);

		gc.SetActive(false);
	}
}
