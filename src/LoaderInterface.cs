/*
 * Abstract base whose only member, load, every subclass implements.
 */
using UnityEngine;

public abstract class LoaderInterface
{
	public abstract void load();
}
