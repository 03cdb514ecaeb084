/*
 * Animates a nine-arrow hint for the laps game and picks which arrows are visible for a learning
 * step. When enabled while LapsPlayTime is at most 1, it starts three repeating tween loops over
 * the index groups 6-3-0, 7-4-1 and 8-5-2. ChangeArraws later hides arrows according to the step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LoopsArrowController : MonoBehaviour
{

	/// <summary>
	/// Needs at least nine entries, indexes 0 to 8.
	/// </summary>
	[SerializeField]
	private List<GameObject> arrowList;


	public LoopsArrowController()
	{
	}



	// Use this for initialization
	private void Start()
	{

	}


	private void OnEnable()
	{
		if (ApplicationModel.LapsPlayTime <= 1)
		{
			initArrows();
		}
	}

	public void initArrows()
	{
		// Each sequence shrinks its three arrows to zero one after another, then grows them back
		// in the same order. That is six 0.3 s steps, or 1.8 s per cycle, and OnComplete restarts
		// the sequence so it repeats.
		Sequence seqColOne = DOTween.Sequence();

		seqColOne.Append(arrowList[6].transform.DOScale(0, 0.3f))
		.Append(arrowList[3].transform.DOScale(0, 0.3f))
		.Append(arrowList[0].transform.DOScale(0, 0.3f))
		.Append(arrowList[6].transform.DOScale(1, 0.3f))
		.Append(arrowList[3].transform.DOScale(1, 0.3f))
		.Append(arrowList[0].transform.DOScale(1, 0.3f))
		.OnComplete(() =>
		{
			seqColOne.Restart();
		});

		Sequence seqColTwo = DOTween.Sequence();

		seqColTwo.Append(arrowList[7].transform.DOScale(0, 0.3f))
				 .Append(arrowList[4].transform.DOScale(0, 0.3f))
				 .Append(arrowList[1].transform.DOScale(0, 0.3f))
				 .Append(arrowList[7].transform.DOScale(1, 0.3f))
				 .Append(arrowList[4].transform.DOScale(1, 0.3f))
				 .Append(arrowList[1].transform.DOScale(1, 0.3f))
				 .OnComplete(() =>
				 {
					 seqColTwo.Restart();
				 });

		Sequence seqColThree = DOTween.Sequence();

		seqColThree.Append(arrowList[8].transform.DOScale(0, 0.3f))
					.Append(arrowList[5].transform.DOScale(0, 0.3f))
					.Append(arrowList[2].transform.DOScale(0, 0.3f))
					.Append(arrowList[8].transform.DOScale(1, 0.3f))
					.Append(arrowList[5].transform.DOScale(1, 0.3f))
					.Append(arrowList[2].transform.DOScale(1, 0.3f))
					.OnComplete(() =>
					{
						seqColThree.Restart();
					});

	}

	/// <summary>
	/// Steps below 3 hide arrows 0, 1 and 2 and show the rest. Step 3 hides 0, 1 and 3 and shows
	/// the rest. A larger step changes nothing.
	/// </summary>
	public void ChangeArraws(int learnstep)
	{
		for (int i = 0; i < 9; i++)
		{
			if (learnstep < 3)
			{
				if (i != 0 && i != 1 && i != 2)
				{
					arrowList[i].SetActive(true);
				}
				else
				{
					arrowList[i].SetActive(false);
				}
			}
			if (learnstep == 3)
			{
				if (i != 0 && i != 1 && i != 3)
				{
					arrowList[i].SetActive(true);
				}
				else
				{
					arrowList[i].SetActive(false);
				}
			}
		}
	}


}
