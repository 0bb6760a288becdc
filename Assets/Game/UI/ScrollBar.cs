/*
 * Shrinks or grows its RectTransform's width as a fraction of the width it had at start, like a
 * horizontal fill bar.
 */
using ColorGarden;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScrollBar : MonoBehaviour
{
    private Image _image;
    private RectTransform _rect;
    private float _baseSize;
    
    void Start()
    {
        _image = GetComponent<Image>();
        _rect = GetComponent<RectTransform>();
        // Width at start counts as full; SetFill(1) restores it.
        _baseSize = _rect.rect.width;
    }

    public void SetFill(float val)
    {
        // Example: with a base width of 200, SetFill(0.5) sets the width to 100 along the current
        // anchors.
        _rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _baseSize * val);
    }

    /// <summary>
    /// Keys 1 to 4 set the fill to 0, 0.3, 0.5 and 1.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetFill(0f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetFill(0.3f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetFill(0.5f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SetFill(1f);
        }
    }
}
