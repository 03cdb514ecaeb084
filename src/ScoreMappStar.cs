/// <summary>
/// One score-to-star row: scores up to MaxScore earn StarNum stars.
/// </summary>
public class ScoreMappStar
{
     public int MaxScore;
     public int StarNum;

     public ScoreMappStar()
     {
     }

     public override string ToString()
     {
          return "MaxScore"+MaxScore + ", StarNum " + StarNum;
     }
}
