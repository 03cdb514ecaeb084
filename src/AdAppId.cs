/*
 * Serializable pair of an app id and its platform. ToString renders it as JSON through
 * JsonUtility.
 */
using System;
using UnityEngine;


[Serializable]
public class AdAppId
{
    public String id;
    public String platform;
		
    public override String ToString ()
    {
        return JsonUtility.ToJson (this);
    }
}
