/*
 * Closes menu panels from their back buttons and from the Escape key, and shows a quit-confirm
 * panel that exits the app. Escape closes one panel per press in a fixed priority: cartoon,
 * settings, game select, pet, then shop. The bag-open panel is passed to its own back handler, and
 * with none of these open Escape toggles the quit panel.
 */
using UnityEngine;

public class CMenuBack : MonoBehaviour
{
    // 패널
    public GameObject _gameSelectPanel;
    public GameObject _settingsPanel;
    public GameObject _quitPanel;
    public GameObject _petPanel;
    public GameObject _bagOpenPanel;
    public GameObject _shopPanel;
    public GameObject _cartoonPanel;

    public CEffectSounds _effectSounds;

    public void OnQuitPanelOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

    public void OnQuitPanelCancelButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _quitPanel.SetActive(false);
    }

    public void OnSettingsPanelBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _settingsPanel.SetActive(false);
    }

    public void OnGameSelectPanelBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _gameSelectPanel.SetActive(false);
    }

    public void OnPetPanelBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _petPanel.SetActive(false);
    }

    public void OnShopPanelBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _shopPanel.SetActive(false);
    }

    public void OnCartoonPanelBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _cartoonPanel.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // The quit panel always starts hidden so the first Escape on an empty menu shows it.
        _quitPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // The click sound plays on every Escape press, whatever it closes.
            _effectSounds.EffectPlay(Sounds.Button);

            // Order matters: if several panels are open, the first one in this chain closes and
            // the rest close on later presses.
            if (_cartoonPanel.activeSelf == true)
            {
                _cartoonPanel.SetActive(false);
                return;
            }

            if (_settingsPanel.activeSelf == true)
            {
                _settingsPanel.SetActive(false);
                return;
            }

            if (_gameSelectPanel.activeSelf == true)
            {
                _gameSelectPanel.SetActive(false);
                return;
            }

            if (_petPanel.activeSelf == true)
            {
                _petPanel.SetActive(false);
                return;
            }

            if (_shopPanel.activeSelf == true)
            {
                _shopPanel.SetActive(false);
                return;
            }

            if (_bagOpenPanel.activeSelf == true)
            {
                // The bag-open panel is closed through CBagOpenPanel.OnBackButtonClick rather than
                // being deactivated here.
                _bagOpenPanel.GetComponent<CBagOpenPanel>().OnBackButtonClick();
                return;
            }

            // Reached only when no checked panel is open; a second Escape then hides the quit
            // panel again.
            BackButtonClick();
        }
    }

    private void BackButtonClick()
    {
        if (_quitPanel.activeSelf == true)
        {
            _quitPanel.SetActive(false);
        }
        else
        {
            _quitPanel.SetActive(true);   
        }        
    }
}
