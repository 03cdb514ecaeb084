/*
 * On each enable, fills a share description with the current score and a percentage of users
 * beaten.
 */
using UnityEngine;
using Mgl;
using TMPro;

public class LoopsShareShareController : MonoBehaviour
{

	[SerializeField]
	private GameObject desp;  
 

	// Use this for initialization
	private void Start()
	{
		
	}

	// Update is called once per frame
	private void Update()
	{
		
	}

	public void OnEnable(){
		ChangeDesp();
	}

	/// <summary>
	/// Branches are tested top to bottom and the first match returns: a score of 0 gives 0, 80
	/// gives 5, and anything above 2000 gives 99.
	/// </summary>
	public int moreThanPercent(){
		int score = ApplicationModel.Score;
		if(score == 0){
			return 0;
		}else if(score <= 100){
			return 5;
		}else if(score <= 400){
			return 10;
		}else if(score <= 200){
			return 15;
		}else if(score <= 300){
			return 30;
		}else if(score <= 400){
			return 50;
		}else if(score <= 2000){
			return 50;
		}else if(score <= 600){
			return 80;
		}else if(score <= 800){
			return 85;
		}else if(score <= 1000){
			return 90;
		}else if(score <= 1250){
			return 98;
		}
		return 99;
	}

	public void ChangeDesp(){
		
		// The localized format receives the score as {0} and the percentage as {1}.
		desp.GetComponent<TextMeshProUGUI>().text = Mgl.I18n.Instance.__("我得到了{0}分，超越了{1}%的用户", ApplicationModel.Score,moreThanPercent());
	}

}
