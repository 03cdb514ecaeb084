using DG;
using UnityEngine;
using DG.Tweening;

public class AnimationAutoDestory : MonoBehaviour {
    public float delay = 1;

    // Use this for initialization
    void Start() {
        // Destroys after the layer-0 state length plus delay. For example, a 1.5 s clip with delay
        // 1 is destroyed at 2.5 s.
        Destroy(base.gameObject, this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay);
    }

    // Update is called once per frame
    void Update() {
    }
}
