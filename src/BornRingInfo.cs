namespace RingGameInfoObjects
{
    /// <summary>
    /// One row of the Rings spawn tables (Json/Rings/bornRing and bornRingTime), read with
    /// JsonConvert, so the empty constructor is needed. The fields follow LapsBornInfo: up to MaxNum,
    /// at most MaxType ring types, drawn from the comma list Types.
    /// </summary>
    public class BornRingInfo
    {
        public int MaxNum;
        public int MaxType;
        public string Types;

        public BornRingInfo()
        {
        }
    }
}
