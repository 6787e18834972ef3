/*
 * Hook for button actions: if Handle returns true, the button skips its own handling. The default
 * methods do nothing.
 */
using UnityEngine;

public class ButtonHandler : BaseClass
{
	public virtual bool Handle(MyButton.ActionInfo action)
	{
		return false;
	}
	public virtual void HandleOver(MyButton.ActionInfo action)
	{
	}
	public virtual void HandleOut(MyButton.ActionInfo action)
	{
	}
}
