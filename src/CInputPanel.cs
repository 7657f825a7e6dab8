using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CInputPanel : MonoBehaviour
{
    const int SPECIAL_BAG_PERCENT = 20;

    public CGameManagerT _gameManagerT;
    public CGameManager _gameManager;


    public Text _countDownText; // 화면에 나타낼 Text UI 변수
    public InputField _inputField; // what is this char?를 입력할 Text 변수
    public GameObject _typePanel;
    public GameObject _wrongPanel;
    public GameObject _correctPanel;
    public Animator _anim;
    public CHintPanel _hintPanel;

    public CEffectSounds _effectSounds;

    void Start()
    {

    }

    // OnEnable : 게임 오브젝트가 활성화될 때 호출됨.
    private void OnEnable()
    {
        // 인풋필드 초기화
        _inputField.text = string.Empty;

        _typePanel.SetActive(true);
        _wrongPanel.SetActive(false);
        _correctPanel.SetActive(false);

        // 주머니 흔드는 애니메이션
        _anim.Play("Input");

        // 코루틴 시작
        StartCoroutine(StartTimerCoroutine(30));
    }

    // OnDisable : 게임 오브젝틀가 비활성화될 때 호출됨.
    private void OnDisable()
    {
        StopCoroutine("StartTimerCoroutine");
    }

    // Coroutine : 유니티엔진 내 함수인 StartCoroutine(IEnumerator)을 거쳐 실행되는
    // 함수, 일반 함수가 프레임 넘어가는 부분을 처리하기 힘든 이유로 만들어진
    // 함수로 이해하시면 됨, 자세한 내용은 검색 혹은 교재를 통해 공부할 것.
    IEnumerator StartTimerCoroutine(int tempTime)
    {
        while (true)
        {
            _countDownText.text = tempTime.ToString();

            if (tempTime <= 0)
            {
                break;
            }

            tempTime--; // 남은 시간 -1 초
            yield return new WaitForSeconds(1.0f); // 1.0초 후 while문 코드 다시 실행
        }

        _wrongPanel.SetActive(true);
        _typePanel.SetActive(false);
    }


    public void OnDoneButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // 아무 것도 아닌 경우를 대비해서 철저하게 검증해주어야 해서 조건문을 만들었다.
        if (_inputField.text.Length <= 0)
        {
            return;
        }

        // 메인스레드와 시간차를 두고 수행이 되는 함수를 모두 정지시키는 코드
        StopAllCoroutines();

        string code = string.Empty;
        // 현재 씬이 튜토리얼 씬이면 CGameManagerT의 Code를 가져다가,
        // 그렇지 않으면 CGameManager의 Code를 가져다가
        // code(튜토리얼에서 진행중인 힌트List)에 변수를 지정을 해줬다.
        if (CSceneData.sceneName == "TutorialGame")
        {
            code = CGameManagerT.CODE;
        }
        else
        {
            code = CGameManager.CODE;
        }

        // 인풋필드에 Text가 입력한 값의 글자가 대문자로 되어있을 때의 코드, 인풋필드의 글자가 정답이면 옳다는 표시를 나타내는 조건문이다.
        if (_inputField.text.Trim().ToUpper() == code)
        {
            _effectSounds.EffectPlay(Sounds.Win);
            _correctPanel.SetActive(true);

            // 튜토리얼이면 보상 없음.
            if (CSceneData.sceneName == "TutorialGame")
            {

            }
            // 기본 보상 -> 골드 2000
            else if (CSceneData.sceneName == "EasyGame")
            {
                if (CUser.user.GetNewbieDone() == false)
                {
                    CUser.user.UpGold(2000);
                    CUser.user.SetNewbieDone();
                }
            }
            // 기본 보상 -> 아이템 4종류 각각 15개
            else if (CSceneData.sceneName == "NormalGame")
            {
                if (CUser.user.GetAmateurDone() == false)
                {
                    CUser.user.UpItems(15, 0, 0);
                    CUser.user.UpItems(15, 1, 0);
                    CUser.user.UpItems(15, 2, 0);
                    CUser.user.UpItems(15, 3, 0);

                    CUser.user.SetAmateurDone();
                }
            }
            // 기본 보상 : 펫
            else if (CSceneData.sceneName == "HardGame")
            {
                if (CUser.user.GetProfessionalDone() == false)
                {
                    GivePet();

                    CUser.user.SetProfessionalDone();
                }
            }

            CCorrectPanel correctPanel = _correctPanel.GetComponent<CCorrectPanel>();

            // 이미 자루가 가득찬 경우에는 주머니가 지급 되지 않는다.
            if (CUser.user.GetBagCount() >= 6)
            {
                correctPanel.SetNothingImage();
                correctPanel.SetScores();
            }
            else
            {
                if (CSceneData.sceneName == "TutorialGame")
                {
                    if (CUser.user.GetTutorialDone() == false)
                    {
                        CUser.user.UpItems(5, 0, 0);
                        CUser.user.UpItems(5, 1, 0);
                        CUser.user.UpItems(5, 2, 0);
                        CUser.user.UpItems(5, 3, 0);

                        CUser.user.SetTutorialDone();

                        correctPanel.SetBagImage(GetRandomBag());
                        correctPanel.SetScores();
                    }
                    else
                    {
                        correctPanel.SetNothingImage();
                        correctPanel.SetScores();
                    }

                    _typePanel.SetActive(false);
                    return;
                }
                correctPanel.SetBagImage(GetRandomBag());
                correctPanel.SetScores();
            }

            _typePanel.SetActive(false);
        }
        else
        {
            _effectSounds.EffectPlay(Sounds.Wrong);
            _hintPanel._didType = true;
            _wrongPanel.SetActive(true);
            _typePanel.SetActive(false);
        }
    }

    // 정답일 때 input Panel창에서 발동하는 OK버튼
    public void OnOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        if (CSceneData.sceneName == "TutorialGame")
        {
            _gameManagerT.CloseInputPanel();
            return;
        }

        _gameManager.CloseInputPanel();
    }

    private int GetRandomBag()
    {
        Scene activeScene = SceneManager.GetActiveScene();
        int number = Random.Range(0, 10000);
        number %= 100;

        if (number < SPECIAL_BAG_PERCENT)
        {
            if (activeScene.name == "EasyGame" ||
                activeScene.name == "TutorialGame")
            {
                number = 0;
            }
            else if (activeScene.name == "NormalGame")
            {
                number = 2;
            }
            else if (activeScene.name == "HardGame")
            {
                number = 4;
            }
        }
        else
        {
            if (activeScene.name == "EasyGame" ||
                activeScene.name == "TutorialGame")
            {
                number = 1;
            }
            else if (activeScene.name == "NormalGame")
            {
                number = 3;
            }
            else if (activeScene.name == "HardGame")
            {
                number = 5;
            }
        }

        return number;
    }

    // Pet 6/7/8 순서로 아직 없는 펫 하나를 지급
    private void GivePet()
    {
        for (int i = 6; i < 9; i++)
        {
            if (CUser.user.isPetKeep((int)StatusType.PetDesign, i) == false)
            {
                CUser.user.SetPetUp((int)StatusType.PetDesign, i);
                break;
            }
        }
    }
}
