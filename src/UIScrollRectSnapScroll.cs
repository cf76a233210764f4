using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A horizontal ScrollRect whose pages are the children of its content. When the drag is let go
/// it snaps to the nearest page.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(ScrollRect))]
public class UIScrollRectSnapScroll : MonoBehaviour, IEndDragHandler
{
    private ScrollRect _scrollRect;

    /// SCRIPT

    private void Awake()
    {
        _scrollRect = GetComponent<ScrollRect>();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Stops the inertia, which would otherwise carry the content on past the page.
        _scrollRect.StopMovement();
        _scrollRect.horizontalNormalizedPosition = PagePosition(CurrentPage());
    }

    /// <summary>
    /// The page nearest to the scroll position, from 0 to the page count minus 1.
    /// </summary>
    public int CurrentPage()
    {
        int lastPage = _scrollRect.content.childCount - 1;

        if (lastPage <= 0)
            return 0;

        return Mathf.Clamp(Mathf.RoundToInt(_scrollRect.horizontalNormalizedPosition * lastPage), 0, lastPage);
    }

    private float PagePosition(int page)
    {
        int lastPage = _scrollRect.content.childCount - 1;

        if (lastPage <= 0)
            return 0f;

        return (float)page / lastPage;
    }
}
