/*
 * Shows one child at a time as a page. pageTo jumps to a page without raising any event, while a
 * finished drag moves by one page and raises onChangeEvent with the new index. A drag past the
 * first or last page is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 翻页视图，每个子物体是一页
/// </summary>
public class PageView : MonoBehaviour, IEndDragHandler
{
    public ChangeEvent onChangeEvent = new ChangeEvent();
    private int curPage;

    /// <summary>
    /// 直接显示某一页，不发出翻页事件
    /// </summary>
    public void pageTo(int index)
    {
        curPage = index;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }

    //向左滑显示下一页，向右滑显示上一页
    public void OnEndDrag(PointerEventData eventData)
    {
        int page = eventData.position.x < eventData.pressPosition.x ? curPage + 1 : curPage - 1;
        // Example with 7 pages while on page 6: a left drag asks for page 7, which fails this
        // check, so nothing changes.
        if (page < 0 || page >= transform.childCount)
        {
            return;
        }
        pageTo(page);
        onChangeEvent.Invoke(page);
    }
}
