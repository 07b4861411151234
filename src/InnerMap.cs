/*
 * Gives the minimap's radius as the smaller half-extent of its image rect, measured from the local
 * origin.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }


    public float getMapRadius()
    {
        Vector3[] v = new Vector3[4];
        InnerMapRect.GetLocalCorners(v);
        float dist;
        // Corner 0 is bottom-left in local space. A centred 200×150 rect gives (-100,-75), so the
        // radius is 75.
        if (Mathf.Abs(v[0].x) < Mathf.Abs(v[0].y))
        {
            dist = Mathf.Abs(v[0].x);
        }
        else
        {
            dist = Mathf.Abs(v[0].y);
        }
        return dist;
    }
}
