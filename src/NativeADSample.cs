using UnityEngine;

//只是一个样例，实际使用Template直接引用Prefab
public class NativeADSample : MonoBehaviour
{
	/// <summary>
	/// Prefab that already includes the AdChoices parts that FacebookNativeBroker.Show looks up.
	/// </summary>
	public GameObject nativePrefabs;///completed prefabs that integrate with the AdChoice

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void loadNative()
	{

	}

	public void ShowNative()
	{

	}

}
