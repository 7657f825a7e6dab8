/*
 * Toggles the hint panel open and closed from one button, tracking the state in _isHintOn, which
 * Start resets to closed along with the panel.
 */
using UnityEngine;

public class CInputFirstPanel : MonoBehaviour
{
    public GameObject _hintPanel;

    private bool _isHintOn;

    public CEffectSounds _effectSounds;

	void Start ()
    {
        _hintPanel.SetActive(false);
        _isHintOn = false;
	}

    public void OnHintButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // 현재 오픈이 되어있는 상태이면 false값으로 등록을 하고
        // 닫는 기능을 한다.
        if (_isHintOn)
        {
            _isHintOn = false;
            _hintPanel.SetActive(false);
        }
        else
        {
            _isHintOn = true;
            _hintPanel.SetActive(true);
        }
    }

}
