/*
 * Serializable root holding lists of app ids and ad units, in the shape JsonUtility expects.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class AdConfig
{
    public List<AdAppId> appIds;
    public List<AdUnit> unitIds;
}
