/*
 * Switches the shop between tab contents by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CShopPanel : MonoBehaviour
{
    public ScrollRect _scrollRect;
    public RectTransform[] _rectTransforms;

    public CEffectSounds _effectSounds;
    /// <summary>
    /// Shows only the tab at index: it hides every entry, activates the chosen one and makes it the
    /// scroll view's content; index must be within _rectTransforms.
    /// </summary>
    public void OnItemButtonClick(int index)
    {
        _effectSounds.EffectPlay(Sounds.Button);
        foreach (var item in _rectTransforms)
        {
            item.gameObject.SetActive(false);
        }

        _rectTransforms[index].gameObject.SetActive(true);
        _scrollRect.content = _rectTransforms[index];
    }

    /// <summary>
    /// Shortcuts that open fixed tabs: 1 here and 2 in OnGoldPlus.
    /// </summary>
    public void OnItemEmpty()
    {
        OnItemButtonClick(1);
    }

    public void OnGoldPlus()
    {
        OnItemButtonClick(2);
    }

}
