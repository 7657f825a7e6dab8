/*
 * Handles the back key. Input, cartoon and game-over panels swallow it, quit and how-to panels are
 * closed one at a time, and otherwise the pause panel toggles.
 */
using UnityEngine;

public class CGameBack : MonoBehaviour
{
	public GameObject _inputPanel;
	public GameObject _pausePanel;
	public GameObject _gameoverPanel;
	public GameObject _getItemPanel;
	public GameObject _howToPanel;
	public GameObject _quitPanel;
	public GameObject _cartoonPanel;

	public CEffectSounds _effectSounds;

	void Update()
    {
		// The button sound plays before any check, so it is heard even when a panel swallows the
		// key.
		if(Input.GetKeyDown("escape"))
        {
			_effectSounds.EffectPlay(Sounds.Button);
			if (_inputPanel.activeSelf)
				return;

			if (_cartoonPanel.activeSelf)
				return;

			if (_gameoverPanel.activeSelf)
				return;

            if (_quitPanel.activeSelf)
            {
				_quitPanel.SetActive(false);
				return;
            }
				

            if (_howToPanel.activeSelf)
            {
				_howToPanel.SetActive(false);
				return;
            }
			BackButtonClick();
        }
    }

	void BackButtonClick()
    {
		if(_pausePanel.activeSelf)
        {
			_pausePanel.SetActive(false);
        }
        else
        {
			_pausePanel.SetActive(true);
		}
    }
}
