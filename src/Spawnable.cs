/*
 * Pooled object base: Init takes it out of the pool into the scene root, and Retire hides it under
 * its spawner.
 */
using UnityEngine;

public class Spawnable : BaseClass
{
	public Spawner spawner;

	public virtual void Init()
	{
		gc.SetActive(true);
		tc.parent = null;
	}

	public virtual void Retire()
	{
		gc.SetActive(false);
		tc.parent = spawner.tc;
	}

	public virtual void SetupInstance()
	{
		Cache();
	}
}
