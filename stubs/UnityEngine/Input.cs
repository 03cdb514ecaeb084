// Stand-in for Unity's UnityEngine.Input: the pointer that Engine.SetPointer sets, as each frame sees it (a press is
// "down" on the first frame it is seen, a release "up" on the first frame after). No keyboard: GetKey answers false.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Engine.PointerPosition; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.FramePointerDown && !Engine.LastFramePointerDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !Engine.FramePointerDown && Engine.LastFramePointerDown;
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }
    }
}
