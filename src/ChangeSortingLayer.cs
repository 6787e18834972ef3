/*
 * On Start, sets this object's renderer to the configured sorting layer and order.
 */
using UnityEngine;

public class ChangeSortingLayer : BaseClass 
{
	public string layer;
	public int order;

	void Start()
	{
		rc.sortingLayerName = layer;
		rc.sortingOrder = order;
	}
}
