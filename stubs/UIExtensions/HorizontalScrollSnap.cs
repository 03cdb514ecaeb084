// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.HorizontalScrollSnap: a paged horizontal scroll view,
// without swiping or easing. The pages are the children of the content: the ScrollRect's content when the object has
// a ScrollRect with one, else the first object named "Content" below it, else its first child. A page change takes
// effect at once: it raises OnSelectionPageChangedEvent with the new page and, with a ScrollRect, sets its horizontal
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

        [SerializeField] private SelectionPageChangedEvent m_OnSelectionPageChangedEvent = new SelectionPageChangedEvent();

        private int currentPage;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent
        {
            get { return m_OnSelectionPageChangedEvent; }
            set { m_OnSelectionPageChangedEvent = value; }
        }

        /// <summary>
        /// Moves to the page; an index outside the pages is ignored.
        /// </summary>
        public void GoToScreen(int screenIndex)
        {
            int pages = PageCount();
            if (screenIndex < 0 || screenIndex >= pages)
            {
                return;
            }
            OnCurrentScreenChange(screenIndex);
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect != null && pages > 1)
            {
                scrollRect.horizontalNormalizedPosition = (float)screenIndex / (pages - 1);
            }
        }

        /// <summary>
        /// Takes the page as the current one, raising OnSelectionPageChangedEvent when it differs.
        /// </summary>
        public void OnCurrentScreenChange(int currentScreen)
        {
            if (currentScreen == currentPage)
            {
                return;
            }
            currentPage = currentScreen;
            OnSelectionPageChangedEvent.Invoke(currentScreen);
        }

        private int PageCount()
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect != null && scrollRect.content != null)
            {
                return scrollRect.content.childCount;
            }
            Transform content = FindContent(transform);
            if (content == null && transform.childCount > 0)
            {
                content = transform.GetChild(0);
            }
            return content == null ? 0 : content.childCount;
        }

        private static Transform FindContent(Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == "Content")
                {
                    return child;
                }
                Transform found = FindContent(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
