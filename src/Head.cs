/*
 * Declares a head component whose only method, DoUpdate, has an empty body.
 */
using UnityEngine;

public class Head : BaseClass
{
	private void DoUpdate()
	{
	}
}
