using UnityEngine;
using UnityEngine.UI;

public class CUsePetPanel : MonoBehaviour
{
    public Sprite[] _easyPets;
    public Sprite[] _normalPets;
    public Sprite[] _hardPets;
    public Image _petImage;

    /// <summary>
    /// Reads the equipped pet group and detail from CUser.user. Group 0, 1 or 2 picks the easy,
    /// normal or hard sprite array, indexed by detail; for example, group 1 with detail 3 shows
    /// _normalPets[3]. Any other group leaves the image unchanged.
    /// </summary>
    public void SetImagePet()
    {
        int petGroup = CUser.user.GetEquipPetGroup();
        int petDetail = CUser.user.GetEquipPetDetail();

        switch (petGroup)
        {
            case 0:
                _petImage.sprite = _easyPets[petDetail];
                break;
            case 1:
                _petImage.sprite = _normalPets[petDetail];
                break;
            case 2:
                _petImage.sprite = _hardPets[petDetail];
                break;
            default:
                break;
        }
    } 
}
