/*
 * Drives the settings panel: it mirrors the saved music and effect switches on two buttons, flips
 * them on click, and opens or closes the how-to and credits panels. The values stored through
 * CUser.user decide the state, and each button's label and colour are rewritten from them on Start
 * and on every toggle. Toggling music also tells the background music player to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSettingsPanel : MonoBehaviour
{
    // 옵션
    public Image _musicButtonImage;
    public Text _musicButtonText;
    public Image _effectButtonImage;
    public Text _effectButtonText;

    public GameObject _howToPanel;

    public GameObject _creditsPanel;

    public CBgmSounds _bgmSounds;
    public CEffectSounds _effectSounds;

    /// <summary>
    /// Hides both subpanels and syncs the two buttons to the stored settings when the panel first
    /// starts.
    /// </summary>
    void Start()
    {
        _howToPanel.SetActive(false);
        _creditsPanel.SetActive(false);

        SetMusicButton();
        SetEffectButton();
    }

    public void SetMusicButton()
    {
        bool isOn = CUser.user.GetMusicOnOff();

        if (isOn)
        {
            _musicButtonText.text = "ON";
            // This green-tinted colour marks ON and the red-tinted 255,118,124 marks OFF, on both
            // buttons.
            _musicButtonImage.color = new Color32(133, 251, 192, 255);
        }
        else
        {
            _musicButtonText.text = "OFF";
            _musicButtonImage.color = new Color32(255, 118, 124, 255);
        }
    }

    public void SetEffectButton()
    {
        bool isOn = CUser.user.GetEffectOnOff();

        if (isOn)
        {
            _effectButtonText.text = "ON";
            _effectButtonImage.color = new Color32(133, 251, 192, 255);
        }
        else
        {
            _effectButtonText.text = "OFF";
            _effectButtonImage.color = new Color32(255, 118, 124, 255);
        }
    }

    public void OnMusicButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // Reads the stored value and writes its inverse; for example, a stored true gives the
        // label OFF, the red colour and a saved false.
        bool isMusic = CUser.user.GetMusicOnOff();

        if (isMusic)
        {
            isMusic = false;
            _musicButtonText.text = "OFF";
            _musicButtonImage.color = new Color32(255, 118, 124, 255);
            CUser.user.SetMusicOnOff(isMusic);
            // Called after SetMusicOnOff, so the new value is already stored when the music player
            // is updated.
            _bgmSounds.MusicUpdate();
        }
        else
        {
            isMusic = true;
            _musicButtonText.text = "ON";
            _musicButtonImage.color = new Color32(133, 251, 192, 255);
            CUser.user.SetMusicOnOff(isMusic);
            _bgmSounds.MusicUpdate();
        }
    }

    public void OnEffectButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        bool isOn = CUser.user.GetEffectOnOff();

        if (isOn)
        {
            isOn = false;
            _effectButtonText.text = "OFF";
            _effectButtonImage.color = new Color32(255, 118, 124, 255);
            // Unlike the music toggle, no sound object is told to refresh here.
            CUser.user.SetEffectOnOff(isOn);
        }
        else
        {
            isOn = true;
            _effectButtonText.text = "ON";
            _effectButtonImage.color = new Color32(133, 251, 192, 255);
            CUser.user.SetEffectOnOff(isOn);
        }
    }

    public void OnHowToButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // Marks the how-to panel as opened from settings rather than from the tutorial before
        // showing it.
        _howToPanel.GetComponent<CHowToPanel>().isTutorialScene = false;
        _howToPanel.SetActive(true);
    }

    public void OnHowToPanelOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _howToPanel.SetActive(false);
    }

    public void OnCreditsButtonClick()
    {
        _creditsPanel.SetActive(true);
    }

    public void OnCreditsOKButtonClick()
    {
        _creditsPanel.SetActive(false);
    }

}
