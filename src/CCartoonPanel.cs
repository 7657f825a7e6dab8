/*
 * Shows a comic one page at a time with previous and next buttons. Every enable starts again at
 * page 0. On the last page, navigation hides and OK appears, along with the continue text and, if
 * toggleOn, a toggle. OK saves a per-mode flag when the toggle is on, then tells the current
 * scene's game manager to continue.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCartoonPanel : MonoBehaviour {
	public bool toggleOn;
	public Button _prevButton;
	public Button _nextButton;
	public Button _OKButton;
	public Toggle _toggle;
	public Text _continueText;

	public Sprite[] _cartoonSprites;
	public Image _toonImage;

	public int currIdx;

	public CEffectSounds _effectSounds;
	// Use this for initialization

	void OnEnable()
	{
		currIdx = 0;
		_OKButton.gameObject.SetActive( false );
		_toggle.gameObject.SetActive( false );
		_toonImage.sprite = _cartoonSprites[ currIdx ];
		_prevButton.gameObject.SetActive( false );
		_nextButton.gameObject.SetActive( true );
		_continueText.gameObject.SetActive( false );
	}

	public void OnNextButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		currIdx++;
		_toonImage.sprite = _cartoonSprites[ currIdx ];
		if( currIdx > 0 )
		{
			_prevButton.gameObject.SetActive( true );
		}
		// Example: with 4 sprites, reaching index 3 gives 3 + 1 >= 4. Both arrows are hidden at
		// that point, so the last page can only be left through OK.
		if( ( currIdx + 1 ) >= _cartoonSprites.Length )
		{
			_prevButton.gameObject.SetActive( false );
			_nextButton.gameObject.SetActive( false );
			_OKButton.gameObject.SetActive( true );
			_continueText.gameObject.SetActive( true );
			if( toggleOn )
			{
				_toggle.gameObject.SetActive( true );
			}
		}
	}

	public void OnPrevButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		currIdx--;
		_toonImage.sprite = _cartoonSprites[ currIdx ];
		// Hides the back arrow once the first page is reached, so currIdx never goes below 0.
		if( currIdx <= 0 )
		{
			_prevButton.gameObject.SetActive( false );
		}
	}

	public void OnOKButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		if( _toggle.isOn )
		{
			// The modes map to Tutorial 0, Easy 1, Normal 2 and Hard 3. An unmatched scene name
			// passes -1.
			int typeIdx = -1;
			if( CSceneData.sceneName == "TutorialGame" )
			{
				typeIdx = 0;
			}
			else if( CSceneData.sceneName == "EasyGame" )
			{
				typeIdx = 1;
			}
			else if( CSceneData.sceneName == "NormalGame" )
			{
				typeIdx = 2;
			}
			else if( CSceneData.sceneName == "HardGame" )
			{
				typeIdx = 3;
			}


			CUser.user.SetCartoon( typeIdx );
		}

		// The tutorial scene uses a different manager component, CGameManagerT, under the same
		// tag.
		if( CSceneData.sceneName == "TutorialGame" )
		{
			GameObject.FindGameObjectWithTag( "GAME_MANAGER" ).GetComponent< CGameManagerT >().OnCartoonOkButtonClick();
		}
		else
		{
			GameObject.FindGameObjectWithTag( "GAME_MANAGER" ).GetComponent< CGameManager >().OnCartoonOkButtonClick();
		}
	}
}
