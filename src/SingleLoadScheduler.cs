/*
 * Sets the base unit scheduler to single loading by setting its load type to SINGLE, with nothing
 * else changed.
 */
using Priority_Queue;
using UnityEngine;

/// <summary>
/// 单次加载调度器
/// </summary>
public  class SingleLoadScheduler : UnitLoadScheduler
{
	public SingleLoadScheduler(SimplePriorityQueue<AdUnit> unitQueue,GameObject root ,string platform) : base(unitQueue,root,platform)
	{
		setLoadType(LoadType.SINGLE);
	}
}
