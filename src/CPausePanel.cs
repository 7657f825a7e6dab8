/*
 * Shows and toggles the music and effect-sound settings on the in-game pause panel. Start paints
 * both buttons from the values stored in CUser.user. Each click flips the stored value and
 * repaints its button with the matching label and colour. The music toggle also asks CBgmSounds to
 * update.
 */
using UnityEngine;
using UnityEngine.UI;

// 인게임시 버튼 하나로 음악 및 효과음 On/Off.

public class CPausePanel : MonoBehaviour
{
    [SerializeField]
    public Image _musicButtonImage;

    [SerializeField]
    public Text _musicButtonText;

    [SerializeField]
    public Image _effectButtonImage;

    [SerializeField]
    public Text _effectButtonText;

    [SerializeField]
    public CBgmSounds _bgmSounds;

    [SerializeField]
    public CEffectSounds _effectSounds;

    void Start()
    {
        SetMusicButton();
        SetEffectButton();
    }

    /// <summary>
    /// Only reads the stored setting and repaints, so calling it again resyncs the button with
    /// CUser without changing anything.
    /// </summary>
    public void SetMusicButton()
    {
        //Sounds
        bool isMusic = CUser.user.GetMusicOnOff();

        if (isMusic == true)
        {
            _musicButtonText.text = "ON";
            // The same two colours mark ON and OFF in all four methods, so any change must be made
            // in every place.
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
        //Sounds
        bool isEffect = CUser.user.GetEffectOnOff();

        //이펙트 사운드 On/Off
        if (isEffect == true)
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

    /// <summary>
    /// In both branches the new value is stored through SetMusicOnOff before MusicUpdate is called.
    /// </summary>
    public void OnMusicButtonClick()
    {
        bool isMusic = CUser.user.GetMusicOnOff();

        if (isMusic == true)
        {
            isMusic = false;
            _musicButtonText.text = "OFF";
            _musicButtonImage.color = new Color32(255, 118, 124, 255);
            CUser.user.SetMusicOnOff(isMusic);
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
        // The click sound is requested before the stored effect setting is flipped.
        _effectSounds.EffectPlay(Sounds.Button);
        bool isEffect = CUser.user.GetEffectOnOff();

        //이펙트 사운드 On/Off
        if (isEffect == true)
        {
            isEffect = false;
            _effectButtonText.text = "OFF";
            _effectButtonImage.color = new Color32(255, 118, 124, 255);
            CUser.user.SetEffectOnOff(isEffect);
        }
        else
        {
            isEffect = true;
            _effectButtonText.text = "ON";
            _effectButtonImage.color = new Color32(133, 251, 192, 255);
            CUser.user.SetEffectOnOff(isEffect);
        }
    }

    void Update()
    {

    }
}
