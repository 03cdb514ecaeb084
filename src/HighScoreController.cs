/*
 * Keeps the shown rings high score in step with the stored best. On enable it loads the best for
 * the current ring mode (the endless key or the time key) and listens for high score changes. A
 * new value is written to prefs only when it beats the stored one, and the text on this object is
 * refreshed either way.
 */
using UnityEngine;
using TMPro;

public class HighScoreController : MonoBehaviour
{

	public HighScoreController()
	{
	}

	public void OnEnable()
	{
		this.InitHightScore();
		ApplicationModel.OnHighScoreChange += HighScoreChange;
	}

	public void OnDisable()
	{
		ApplicationModel.OnHighScoreChange -= HighScoreChange;
	}

	/// <summary>
	/// Example: in endless with 120 stored, a value of 150 is saved and read back into
	/// ApplicationModel.HighScore. A value of 90 leaves both as they are, but the text is still
	/// redrawn.
	/// </summary>
	public void HighScoreChange(int to)
	{

		if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName)
		{
			if (to > GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey))
			{
				GameUtils.SavePrefInt(RingsFinalData.EndLessHighScoreKey, to);
				ApplicationModel.HighScore = GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
			}
		}
		else
		{
			if (to > GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey))
			{
				GameUtils.SavePrefInt(RingsFinalData.TimeHighScoreKey, to);
				ApplicationModel.HighScore = GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);

			}
		}
		this.ChangeHighScoreText();
	}


	public void InitHightScore()
	{
		if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName)
		{
			ApplicationModel.HighScore = GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
		}
		else
		{
			ApplicationModel.HighScore = GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);
		}
		this.ChangeHighScoreText();
	}

	public void ChangeHighScoreText()
	{
		if (GetComponent<TextMeshProUGUI>())
		{
			GetComponent<TextMeshProUGUI>().text = ApplicationModel.HighScore + string.Empty;
		}
	}

	private void Update()
	{
		
	}



}
