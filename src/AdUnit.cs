/*
 * Serializable description of one ad unit. BrokerFactory selects a broker class from adPlatform
 * and adType, and the broker passes unitId to the network. loadGuard defaults to true and
 * paramLoad to 2.
 */
using System;
using UnityEngine;

[Serializable]
public class AdUnit
{
    public string adType;
    public string adPlatform;
    public string unitId;
    public float priority;
    public float loadPriority;
    public bool loadGuard=true;
    public int paramLoad=2;
    public override String ToString ()
	{
        return JsonUtility.ToJson (this);
    }
}
