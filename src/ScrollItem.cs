/*
 * Labels each slider item with its object name, and on removal recalculates the slider's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem : MonoBehaviour
{
    public Text indexText;
    public DynamicHorizontalSlider dynamicScrollView;
    private void OnEnable()
    {
        indexText.text = transform.name;
    }
    public void OnRemoveMe()
    {
        // Immediate destruction drops the child count before SetContentHeight recounts it.
        DestroyImmediate(gameObject);
        dynamicScrollView.SetContentHeight();
    }
}
