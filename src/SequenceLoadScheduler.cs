/*
 * Sets the base unit scheduler to sequential loading by setting its load type and setting
 * mMaxParamLoad to 2.
 */
using Priority_Queue;
using UnityEngine;

/// <summary>
/// 顺序加载一个接一个，同一时刻只加载一个
/// </summary>
public class SequenceLoadScheduler : UnitLoadScheduler
{
	public SequenceLoadScheduler(SimplePriorityQueue<AdUnit> unitQueue,GameObject root,string platform) : base(unitQueue,root,platform)
	{
		mMaxParamLoad = 2;
		setLoadType(LoadType.SEQUENCE);
	}
}
