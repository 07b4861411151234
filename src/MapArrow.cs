/*
 * Turns a minimap arrow's RectTransform to a given rotation. It fetches the RectTransform on first
 * use and logs an error if none exists.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;

    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }
    }

    public void rotate(Quaternion quat) {
        // Sets the world rotation, not the local one.
        ArrowRect.rotation = quat;
    }
}
