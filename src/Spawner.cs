/*
 * Object pool that clones one original a set number of times up front, hands instances out with
 * Spawn and takes them back with Retire. Setup runs only once, because of the initialized flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : BaseClass
{
	public Spawnable original;
	public int amount = 50;
	public List<Spawnable> list = new List<Spawnable>();

	void Awake()
	{
		Setup();
	}

	public bool initialized;
	public void Setup()
	{
		if(original == null || initialized)
			return;

		// Set before cloning so each clone refers back to this spawner for Retire.
		original.spawner = this;
		original.gc.SetActive(false);
		original.tc.parent = tc;

		Spawnable spawnable;
		for(int i = 0; i < amount; i++)
		{
			spawnable = (Spawnable)Instantiate(original);
			spawnable.SetupInstance();
			spawnable.Retire();
			list.Add(spawnable);
		}

		initialized = true;
	}

	public Spawnable Spawn()
	{
		return Spawn<Spawnable>();
	}

	public T Spawn<T>() where T : Spawnable
	{
		T spawnable;
		// Takes the most recently retired object; a cast to a type the original is not throws.
		int index = list.Count;

		if(index > 0)
		{
			spawnable = (T)list[index - 1];
			list.RemoveAt(index - 1);
		}
		else
		{
			Debug.LogWarning("INSTANTIATING " + original.name);
			// An empty pool creates a new clone; it joins the pool when it is retired.
			spawnable = (T)Instantiate(original);
		}

		spawnable.Init();
		
		return spawnable;
	}

	public void Retire(Spawnable o)
	{
		o.Retire();
		list.Add(o);
	}
}
