/*
 * Keeps a shared score in static fields and counts its display up in steps. OnScoreChanged adds to
 * currScore and queues the increase as up to about ten power-of-two chunks plus a remainder.
 * Update, on the component whose text Start looked up, adds one chunk per interval to fakeScore
 * and writes it out. The state is static, so it persists until Release zeroes it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DualScoreManager : MonoBehaviour
{
    private static TextMeshProUGUI scoreText;
    private static int currScore = 0;
    private static float _time = 0;
    private static int fakeScore = 0;
    private static float minBaseNum = 1f;
    private static Queue<int> addScoreLst = new Queue<int>();
    private static float timeInterval = 1f;

   
    void Start()
    {
        scoreText =transform.GetComponent<TextMeshProUGUI>();
    }

    public static void OnScoreChanged(int score)
    {
        minBaseNum = 0.5f;
        timeInterval = 1f;
        int quotient = 0;
        // For 25: chunks of 1 give 25, 2 give 12, 4 give 6, so six 4s and a remainder of 1 are
        // queued; a zero score queues nothing.
        do
        {
            minBaseNum *= 2;
            quotient = score / (int)minBaseNum;
        } while (quotient > 10);
        for (int i = 0; i < quotient; i++)
        {
            addScoreLst.Enqueue((int)minBaseNum);
        }
        if (score % (int)minBaseNum != 0) {
            addScoreLst.Enqueue(score% (int)minBaseNum);
        }
      
        currScore += score;
        // One second is divided over the whole queue, including chunks still waiting from earlier
        // calls.
        timeInterval /= addScoreLst.Count;
        // Starting at the full interval makes the first chunk show on the next Update.
        _time = timeInterval;
        

    }
    void Update()
    {
        if (addScoreLst.Count > 0)
        {
   
                if (_time >= timeInterval)
                {
                    _time = 0;
                    int addNum = addScoreLst.Dequeue();
                    fakeScore += addNum;
                    scoreText.text = fakeScore+"";
                
                }
                else {
                    _time += Time.deltaTime;
                }

            

        }
        
    }
    public static void Release() {
        currScore = 0;
        addScoreLst.Clear();
       fakeScore = 0;
       timeInterval = 1f;
    }
}
