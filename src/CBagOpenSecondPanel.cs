/*
 * Plays the "Open" animation when shown. Animation events call OnOpenAnimationSpriteChange to swap
 * in the burst sprite and OnOpenAnimationDone to hand control back to CBagOpenPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBagOpenSecondPanel : MonoBehaviour {
	public CBagOpenPanel _bagOpenPanel;
	public Image bagImage;
	public Animator _anim;
	public Sprite _pung;

	void OnDisable()
	{
	}

	void OnEnable()
	{
		_anim.Play( "Open" );
	}

	public void OnOpenAnimationSpriteChange()
	{
		bagImage.sprite = _pung;
	}

	public void OnOpenAnimationDone()
	{
		_bagOpenPanel.IsDoneAnimation();
	}
}
