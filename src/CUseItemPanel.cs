using UnityEngine;
using UnityEngine.UI;

public class CUseItemPanel : MonoBehaviour
{
    public Sprite[] items;
    public Image _itemImage;

    /// <summary>
    /// Shows items[idx]; idx must be a valid index into items.
    /// </summary>
    public void SetImageItem(int idx)
    {
        _itemImage.sprite = items[idx];
    }
    
}
