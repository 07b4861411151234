using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Rebuilds noOfItems copies of item under scrollContent each time it is enabled, named "1" to "n".
/// </summary>
public class DynamicHorizontalSlider : MonoBehaviour
{
    public int noOfItems;
    public GameObject item;
    public GridLayoutGroup gridLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    public Rect cellPos;
    private void OnEnable()
    {
        InitializeList();
    }

    private void ClearOldElement()
    {
        for (var i = 0; i < scrollContent.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // this loop; the children are detached after it so they don't count in SetContentHeight.
            Destroy(scrollContent.transform.GetChild(i).gameObject);
        }
        scrollContent.transform.DetachChildren();
    }
    public void SetContentHeight()
    {
        // The width beyond the first child is 200 per further child, e.g. 800 for 5 children.
        float scrollContentHeight = ((scrollContent.transform.childCount - 1) * 200);
        Debug.Log("scrollContentHeight = " + scrollContentHeight);
        scrollContent.sizeDelta = new Vector2(scrollContentHeight, scrollContent.sizeDelta.y);
    }
    private void InitializeList()
    {
        ClearOldElement();
        for (var i = 0; i < noOfItems; i++)
        {
            InitializeNewItem((string.Empty + (i + 1)));
        }
        SetContentHeight();
    }
    private void InitializeNewItem(string name)
    {
        GameObject go = Instantiate(item) as GameObject;
        go.name = name;
        go.transform.parent = scrollContent.transform;
        go.GetComponent<RectTransform>().rect.Set(cellPos.x, cellPos.y, cellPos.width, cellPos.height);
        go.SetActive(true);
    }
    void Start()
    {
        SetContentHeight();
    }
    void Update()
    {

    }
}
