using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows markerSprite as an icon on the scene's InnerMap, placed at this object's offset from the
/// player (x and z, one map unit a world unit) and kept within the map's radius. Turns the scene's
/// MapArrow to the player's heading on the north-up map.
/// </summary>
[AddComponentMenu("MiniMap/Map marker")]
public class MapMarker : MonoBehaviour
{
    public Sprite markerSprite;

    private InnerMap innerMap;
    private GameObject player;
    private Image icon;
    private MapArrow arrow;

    void Start()
    {
        innerMap = FindObjectOfType<InnerMap>();
        player = GameObject.Find("Player");
        arrow = FindObjectOfType<MapArrow>();
        if (innerMap != null)
        {
            icon = new GameObject(name + " Marker", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            icon.transform.SetParent(innerMap.InnerMapRect, false);
        }
    }

    void LateUpdate()
    {
        if (icon == null || player == null)
            return;
        Vector3 offset = transform.position - player.transform.position;
        icon.transform.localPosition = Vector2.ClampMagnitude(new Vector2(offset.x, offset.z), innerMap.getMapRadius());
        icon.sprite = markerSprite;
        if (arrow != null)
            arrow.rotate(Quaternion.Euler(0, 0, -player.transform.eulerAngles.y));
    }

    void OnDestroy()
    {
        if (icon != null)
        {
            Destroy(icon.gameObject);
        }
    }
}
