/*
 * Shows a sprite chosen by the player's pose index.
 */
using UnityEngine;

public class CPlayerItem : MonoBehaviour {
    public bool isOn;
    public Sprite[] itemSprites;
    public SpriteRenderer _sRenderer;

    public void SetItem(int index) {
        _sRenderer.sprite = itemSprites[index];
    }
}
