/*
 * Base with empty per-frame and removal hooks for subclasses to override.
 */
using UnityEngine;

public class TransformControlBase
{
	public virtual void Update(){ }
	public virtual void LateUpdate(){ }
	public virtual void Remove(){ }
}
