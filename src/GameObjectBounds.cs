/*
 * Adjusts a sprite once, on first start or enable, to match the main camera view. NOMARL changes
 * nothing. CUSTOM applies only the inspector position and size offsets. FILLSCREEN first switches
 * the sprite to sliced mode and sizes it to the view.
 */
using UnityEngine;

public class GameObjectBounds : MonoBehaviour {
    [SerializeField] public ChangeModel changemodel;
    public WidthAndHeight SetWidthAndHeight;
    public PostionPos SetPostionPos;
    private bool changeSize;

    // Use this for initialization
    private void Start() {
        // changeSize limits the adjustment to one run, since OnEnable and Start both reach
        // ApplySafeArea on first activation.
        if (!changeSize) ApplySafeArea();
    }

    private void Awake() {
    }

    private void OnEnable() {
        if (!changeSize) {
            ApplySafeArea();
        }
    }

    private void ApplySafeArea() {
        if (changemodel == ChangeModel.NOMARL) {
            return;
        }

        CustomMaker();
    }

    private void CustomMaker() {
        var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        var cam = Camera.main;
        // Twice the orthographic size is the view height in world units, and the extra factor of 2
        // doubles it. For example, size 5 gives 20 units, and the width is that height times the
        // aspect.
        var screenHeight = cam.orthographicSize * 2.0f * 2.0f;
        var screenWidth = screenHeight * cam.aspect;
        if (changemodel == ChangeModel.FILLSCREEN && spriteRenderer) {
            spriteRenderer.drawMode = SpriteDrawMode.Sliced;
            spriteRenderer.size = new Vector3(screenWidth, screenHeight, 1f);
        }

        transform.position = new Vector3(transform.position.x + SetPostionPos.X, transform.position.y + SetPostionPos.Y,
            transform.position.z + SetPostionPos.Z);
        // Width and Height are added to the current size, so in FILLSCREEN they pad the full-view
        // size.
        if (spriteRenderer) {
            spriteRenderer.size = new Vector2(spriteRenderer.size.x + SetWidthAndHeight.Width,
                spriteRenderer.size.y + SetWidthAndHeight.Height);
        }

        changeSize = true;
    }

    [System.Serializable]
    public class WidthAndHeight {
        public float Width;
        public float Height;
    }

    [System.Serializable]
    public class PostionPos {
        public float X;
        public float Y;
        public float Z;
    }

    public enum ChangeModel {
        NOMARL,
        CUSTOM,
        FILLSCREEN
    }
}
