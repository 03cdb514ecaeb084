/*
 * Native-ad loader that sets the native type, then initializes its scheduler over the units.
 */
using UnityEngine;
using Priority_Queue;

public class NativeLoader : SandwichLoader
{
    public NativeLoader(SimplePriorityQueue<AdUnit> units, GameObject root) : base(units, root, 2)
    {
        setAdType(AdType.Native);
        initScheduler();
    }
}
