// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.HorizontalScrollSnap: a paged horizontal scroll view,
// without swiping or easing. The pages are the children of the content of the object's ScrollRect. A page change takes
// effect at once: it raises OnSelectionPageChangedEvent with the new page and sets the ScrollRect's horizontal
// normalized position to page / (pages - 1).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable]
        public class SelectionPageChangedEvent : UnityEvent<int>
        {
        }

        public float PageStep = 1f;

        [SerializeField]
        private SelectionPageChangedEvent m_OnSelectionPageChangedEvent = new SelectionPageChangedEvent();

        private int currentPage;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent
        {
            get { return m_OnSelectionPageChangedEvent; }
        }

        // Moves to the page; an index outside the pages is ignored.
        public void GoToScreen(int screenIndex)
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            int pages = scrollRect.content.childCount;
            if (screenIndex < 0 || screenIndex >= pages)
            {
                return;
            }
            OnCurrentScreenChange(screenIndex);
            if (pages > 1)
            {
                scrollRect.horizontalNormalizedPosition = (float)screenIndex / (pages - 1);
            }
        }

        // Takes the page as the current one, raising OnSelectionPageChangedEvent when it differs.
        public void OnCurrentScreenChange(int currentScreen)
        {
            if (currentScreen == currentPage)
            {
                return;
            }
            currentPage = currentScreen;
            OnSelectionPageChangedEvent.Invoke(currentScreen);
        }
    }
}
