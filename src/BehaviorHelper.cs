using UnityEngine;

/// <summary>
/// Raises OnDisableHandler with the GameObject as sender whenever this component is disabled or
/// destroyed.
/// </summary>
public class BehaviorHelper : MonoBehaviour
{
    public event System.EventHandler<System.EventArgs> OnDisableHandler;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   private void OnDisable()
    {
        if (OnDisableHandler != null)
        {
            OnDisableHandler(gameObject, new System.EventArgs());
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
