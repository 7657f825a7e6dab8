/*
 * Runs one word-puzzle session in a Unity scene. On load it shows the items the user owns,
 * restores rotation sensitivity from PlayerPrefs, picks a random word for the difficulty named by
 * CSceneData.sceneName, shuffles its letters into the letter panel and starts a 0.1-second timer.
 * When ShowGameover is called, an owned item for that death type, or else a pet that saves the
 * life, freezes the player and then shows a panel whose OK button respawns the player above the
 * ground whose index equals pastIdx. Otherwise the score is reported and the game-over sequence
 * runs, from which Continue does the same respawn after an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CGameManager : MonoBehaviour {
	CGooglePlayManager _googlePlayManager;
	/// <summary>
	/// Holds the chosen word and is set only by MakeCODE; being static, it can be read without a
	/// reference to this component.
	/// </summary>
	public static string CODE;
	public CHintPanel _hintPanel;
	public CLetterPanel _letterPanel;
	public CFloatingEnemyManager _floatingEnemyManager;
	public GameObject _inputPanel, _pausePanel, _gameoverPanel;
	public GameObject _useItemPanel;
	public GameObject _usePetPanel;
	public GameObject _howToPanel;
	public GameObject _quitPanel;
	public GameObject _cartoonPanel;
	public CPlayer _player;
	public Text _timeText;
	public Text _sensitivityText;
	public Slider _slider;
	public Text _itemText;
	public Image _itemImage;
	public Text _itemKeyboardText;
	public Text _itemGoldText;
	/// <summary>
	/// Seconds shown on screen, advanced by TimeCoroutine and reset to 0 in Start.
	/// </summary>
	public static float time;
	public static int currIdx;
	/// <summary>
	/// The ground index both respawn loops search for and the value reported as the score; in this
	/// class it is only written by the reset in Start.
	/// </summary>
	public static int pastIdx;
	public int itemCount;
	public int itemKeyboardCount;
	public int itemGold;
	public CPlayerItem _moneyItem, _policeItem, _fallItem, _colorItem;
	public Button _continueButton;
	public bool _isInputPanelOn;
	public CPetManager _petManager;
	public CEffectSounds _effectSounds;
	public CBgmSounds _bgmSounds;
	public CUnityAdsManager _unityAdsManager;
	public Image[] _itemImages;
	/// <summary>
	/// One flag per item slot 0–3, where 0 is money, 1 police, 2 fall and 3 color, following the
	/// objects each slot activates. ShowGameover indexes it by deadType, so deadType must be in
	/// 0–3.
	/// </summary>
	bool[] isHaveItem;

	void Awake()
	{
		// Four slots, so _itemImages needs at least four entries.
		isHaveItem = new bool[4];
		for(int i=0; i<4; i++) {
			if(CUser.user.itemOn[i]) {
				isHaveItem[i] = true;
				_itemImages[i].gameObject.SetActive(true);
			}
			else {
				isHaveItem[i] = false;
				_itemImages[i].gameObject.SetActive(false);
			}

		}

		if(isHaveItem[0]) {
			_moneyItem.gameObject.SetActive(true);
		}

		if(isHaveItem[1]) {
			_policeItem.gameObject.SetActive(true);
		}

		if(isHaveItem[2]) {
			_fallItem.gameObject.SetActive(true);
		}

		if(isHaveItem[3]) {
			_colorItem.gameObject.SetActive(true);
		}

		// This runs after the flags are copied, so isHaveItem reflects itemOn as it was before
		// this call.
		CUser.user.RefreshItems();
	}
	
	void Start () {
		_googlePlayManager = GameObject.FindGameObjectWithTag("GOOGLEPLAY_MANAGER").GetComponent<CGooglePlayManager>();

		// On first launch the sensitivity defaults to 5, and the key exists from then on.
		if(!PlayerPrefs.HasKey("SENSITIVITY")) {
			PlayerPrefs.SetInt("SENSITIVITY", 5);  //저장된 값은 5이다.(민감도 값))
		}
		PlayerPrefs.Save();

		int sensitivity = PlayerPrefs.GetInt("SENSITIVITY");
		_slider.value = sensitivity;
		
		_sensitivityText.text = sensitivity.ToString();
		// Sensitivity maps linearly to rotation speed: 5 gives 0.5 + 0.05 × 5 = 0.75.
		// ValueChangeCheck uses the same formula.
		_player._sensitivityRot = 0.5f + 0.05f * sensitivity;

		time = 0;
		currIdx = 0;
		pastIdx = 0;

		itemCount = 0;
		itemKeyboardCount = 0;
		itemGold = CUser.user.GetGold();

		_itemKeyboardText.text = itemKeyboardCount.ToString();
		_itemGoldText.text = itemGold.ToString();

		_inputPanel.SetActive(false);
		_pausePanel.SetActive(false);
		_gameoverPanel.SetActive(false);
		_useItemPanel.SetActive(false);
		_howToPanel.SetActive(false);
		_quitPanel.SetActive(false);

		// The timer is started by name so that StopCoroutine("TimeCoroutine") in ShowGameover can
		// stop it.
		StartCoroutine("TimeCoroutine");

		// The listener is added after the slider value is set above, so that initial assignment
		// does not call ValueChangeCheck.
		_slider.onValueChanged.AddListener(a => { ValueChangeCheck(); });

		// Each difficulty checks its own cartoon flag (1, 2 or 3) and opens the cartoon panel with
		// toggleOn true if that flag is false. A scene name matching none of the three branches
		// picks no word.
		if(CSceneData.sceneName == "EasyGame") {
			if(CUser.user.GetCartoon(1)) {
				_cartoonPanel.SetActive(false);
			}
			else {
				_cartoonPanel.SetActive(true);
				_cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = true;
			}
			

			int count = CWordManager.wordsEasy.Count;
			Random.InitState(System.DateTime.Now.Millisecond);
			// The index is a random number from 0 to 9999 taken modulo the list size. For example,
			// with 30 words, 9876 becomes 9876 % 30 = 6. The list must not be empty, because % by
			// zero throws.
			var temp = Random.Range(0, 10000);
			temp %= count;
			MakeCODE(CWordManager.wordsEasy[temp]);
		}
		else if(CSceneData.sceneName == "NormalGame") {
			if(CUser.user.GetCartoon(2)) {
				_cartoonPanel.SetActive(false);
			}
			else {
				_cartoonPanel.SetActive(true);
				_cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = true;
			}

			int count = CWordManager.wordsNormal.Count;
			Random.InitState(System.DateTime.Now.Millisecond);
			var temp = Random.Range(0, 10000);
			temp %= count;
			MakeCODE(CWordManager.wordsNormal[temp]);
		}
		else if(CSceneData.sceneName == "HardGame") {
			if(CUser.user.GetCartoon(3)) {
				_cartoonPanel.SetActive(false);
			}
			else {
				_cartoonPanel.SetActive(true);
				_cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = true;
			}

			int count = CWordManager.wordsHard.Count;
			Random.InitState(System.DateTime.Now.Millisecond);
			var temp = Random.Range(0, 10000);
			temp %= count;
			MakeCODE(CWordManager.wordsHard[temp]);
		}
	}
	
	//랜덤으로 뽑힌 단어가 들어온다. 키보드에 표출할 글자 단어를 만든다.
	void MakeCODE(string characters) {
		// Keeps the unshuffled word in CODE, while only a shuffled copy of its letters goes to the
		// panel.
		Debug.Log("W O R D : " + characters);
		CODE = characters;

		List<char> list = new List<char>();

		foreach (char c in CODE)
		{
			list.Add(c);
		}

		// Fisher–Yates shuffle: each pass picks an index in 0..n-1, decrements n and swaps that
		// letter into slot n. For "CAT", the first pass picks from 0–2 into slot 2, and the second
		// picks from 0–1 into slot 1.
		int n = list.Count;
		System.Random ran = new System.Random();
		while(n > 1)
		{
			int random = ran.Next(0, n);
			n--;
			char tmp = list[random];
			list[random] = list[n];
			list[n] = tmp;
		}

		_letterPanel.SetLetter(list);
		_hintPanel.SetImageOn();
	}

	public void OnPauseButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_pausePanel.SetActive(true);
	}

	public void OnResumeButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_pausePanel.SetActive(false);
	}

	public void OnContinueButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		//여기선 광고 먼저 보여줘야 한다.

		if(_unityAdsManager.IsAdsReady())
		{
			_unityAdsManager.OnShowAdsButtonClick();
		}
		else
		{
			return;
		}
	}

	public void OnRankButtonClick()
	{
		_googlePlayManager.OpenLeaderBoardUI();
	}

	public void Continue() //Unity광고 성공했을때 변경될수 있는 점이 여기서 이루어진다.
	{
		_bgmSounds._audioSource.volume = 1f;
		CGroundGenerator _groundGenerator = GameObject.FindGameObjectWithTag("GROUND_GENERATOR").GetComponent<CGroundGenerator>();

		// t stays -1 for plain ground or when no ground matches. With no match, pos stays zero and
		// the player lands at (0, 3, 0).
		int t = -1;
		Vector3 pos = Vector3.zero;
		foreach(var obj in _groundGenerator.GroundPrefabsList)
		{
			if(obj == null)
			{
				continue;
			}

			if(obj.tag == "GROUND")
			{
				if(obj.gameObject.GetComponent<CGround>().groundIdx == pastIdx)
				{
					pos = obj.gameObject.transform.position;
					t = -1;
					break;
				}
			}
			else if(obj.tag == "SPECIAL_GROUND")
			{
				if(obj.gameObject.GetComponent<CGroundSpecial>().groundIdx == pastIdx)
				{
					pos = obj.gameObject.transform.position;
					t = obj.gameObject.GetComponent<CGroundSpecial>().type;
					break;
				}
			}

			
		}

		_player.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		// Physics is re-enabled, then the player is placed 3 units above the matched ground.
		_player.gameObject.GetComponent<Transform>().position = new Vector3(pos.x, pos.y + 3, pos.z);

		CPlayer.isDead = false;
		_player.ShowNotUhoh();
		_player._arrowImage.enabled = false;

		// A special ground switches the rabbit to that ground's type.
		if (t != -1)
		{
			_player.ChangeRabbit(t);
		}

		_continueButton.gameObject.SetActive(false);

		_floatingEnemyManager.PlayerContinue();

		_gameoverPanel.SetActive(false);
		// Restarts the timer that ShowGameover stopped; the music volume was also restored at the
		// top, after DamnitCoroutine muted it.
		StartCoroutine("TimeCoroutine");

	}

	public void OnHomeButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_quitPanel.SetActive(true);
	}

	public void OnQuitButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		SceneManager.LoadScene("Menu");
	}

	public void OnCancelButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_quitPanel.SetActive(false);
	}

	public void OnCartoonButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_cartoonPanel.SetActive(true);
		_cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = false;		
	}

	public void OnCartoonOkButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_cartoonPanel.SetActive(false);
	}

	public void OnInputButtonClick()
	{
		// Opening the input panel costs one keyboard item, and with none left the click is
		// ignored.
		if(itemKeyboardCount <= 0)
			return;

		_effectSounds.EffectPlay(Sounds.Button);

		itemKeyboardCount--;
		_itemKeyboardText.text = itemKeyboardCount.ToString();
		_inputPanel.SetActive(true);
	}

	public void OnInputBackButtonClick() {
		_effectSounds.EffectPlay(Sounds.Button);
		_inputPanel.SetActive(false);
	}

	public void CloseInputPanel()
	{
		_inputPanel.SetActive(false);
	}

	public void ShowGameover(int deadType)
	{
		_player.ShowUhoh();

		// Priority order: an owned item for this death type first, then a pet rescue, and only
		// then the real game over.
		if(isHaveItem[deadType])
		{
			//보유 중이면
			StopCoroutine("TimeCoroutine");
			StartCoroutine(UseItemCoroutine(deadType));
			return;
		}

		// didSaveLife is only asked when a pet is on.
		if(_petManager.isPetOn && _petManager.didSaveLife(deadType))
		{
			//보유 여부와 별개로 펫의 생명구조가 들어가면 더이상 깊게 추가적인 코드를 짤 필요가 없기 때문
			StopCoroutine("TimeCoroutine");
			StartCoroutine(UsePetCoroutine());
			return;
		}

		// The score sent is pastIdx, to the leaderboard for the current difficulty.
		if(CSceneData.sceneName == "EasyGame")
		{
			_googlePlayManager.ReportScoreNewbies(pastIdx);
		}
		else if(CSceneData.sceneName == "NormalGame")
		{
			_googlePlayManager.ReportScoreAmateur(pastIdx);
		}
		else if(CSceneData.sceneName == "HardGame")
		{
			_googlePlayManager.ReportScoreProfessional(pastIdx);
		}

		StopCoroutine("TimeCoroutine");
		StartCoroutine("DamnitCoroutine");

	}

	/// <summary>
	/// Freezes the player for 2 seconds, spends the money item if it is held, then shows the pet
	/// panel. The timer resumes before OK is pressed.
	/// </summary>
	IEnumerator UsePetCoroutine()
	{
		if(_inputPanel.activeSelf)
		{
			_inputPanel.SetActive(false);
		}

		_floatingEnemyManager.PlayerDead();

		_player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		_player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		yield return new WaitForSeconds(2);

		if(isHaveItem[0])
		{
			isHaveItem[0] = false;
			_itemImages[0].gameObject.SetActive(false);
			_moneyItem.gameObject.SetActive(false);
		}

		_usePetPanel.SetActive(true);
		_usePetPanel.GetComponent<CUsePetPanel>().SetImagePet();

		StartCoroutine("TimeCoroutine");
	}

	/// <summary>
	/// Shared OK handler for the item and pet panels. It repeats Continue's respawn but leaves the
	/// music, continue button, game-over panel and timer alone, since the rescue coroutines already
	/// restarted the timer.
	/// </summary>
	public void OnUseItemOKButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		CGroundGenerator _groundGenerator = GameObject.FindGameObjectWithTag("GROUND_GENERATOR").GetComponent<CGroundGenerator>();

		int t = -1;
		Vector3 pos = Vector3.zero;
		foreach(var obj in _groundGenerator.GroundPrefabsList)
		{
			if(obj == null)
			{
				continue;
			}

			if(obj.tag == "GROUND")
			{
				if(obj.gameObject.GetComponent<CGround>().groundIdx == pastIdx)
				{
					pos = obj.gameObject.transform.position;
					t = -1;
					break;
				}
			}
			else if(obj.tag == "SPECIAL_GROUND")
			{
				if(obj.gameObject.GetComponent<CGroundSpecial>().groundIdx == pastIdx)
				{
					pos = obj.gameObject.transform.position;
					t = obj.gameObject.GetComponent<CGroundSpecial>().type;
					break;
				}
			}

			
		}

		_player.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		_player.gameObject.GetComponent<Transform>().position = new Vector3(pos.x, pos.y + 3, pos.z);

		CPlayer.isDead = false;
		_player.ShowNotUhoh();
		_player._arrowImage.enabled = false;

		if (t != -1)
		{
			_player.ChangeRabbit(t);
		}

		_floatingEnemyManager.PlayerContinue();

		_useItemPanel.SetActive(false);
		_usePetPanel.SetActive(false);
	}

	public void OnHowToButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_howToPanel.GetComponent<CHowToPanel>().isTutorialScene = false;
		_howToPanel.SetActive(true);
	}

	public void OnHowToOKButtonClick()
	{
		_effectSounds.EffectPlay(Sounds.Button);
		_howToPanel.SetActive(false);
	}

	IEnumerator UseItemCoroutine(int deadType)
	{
		if(_inputPanel.activeSelf)
		{
			_inputPanel.SetActive(false);
		}

		_floatingEnemyManager.PlayerDead();

		_player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		_player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		yield return new WaitForSeconds(2);

		//그 아이템 개별을 끄고
		isHaveItem[deadType] = false;
		// When deadType is 0, this slot is the money slot, so the money check below finds it
		// already cleared.
		_itemImages[deadType].gameObject.SetActive(false);
		switch(deadType)
		{
			case 0:
				_moneyItem.gameObject.SetActive(false);
				break;
			case 1:
				_policeItem.gameObject.SetActive(false);
				break;
			case 2:
				_fallItem.gameObject.SetActive(false);
				break;
			case 3:
				_colorItem.gameObject.SetActive(false);
				break;
		}

		//돈은 무조건 사용하는 아이템
		if(isHaveItem[0])
		{
			isHaveItem[0] = false;
			_itemImages[0].gameObject.SetActive(false);
			_moneyItem.gameObject.SetActive(false);
		}
			
		//판넬을 띄운다.
		_useItemPanel.SetActive(true);
		// The panel shows the item that was spent, chosen by deadType.
		_useItemPanel.GetComponent<CUseItemPanel>().SetImageItem(deadType);

		StartCoroutine("TimeCoroutine");
	}

	/// <summary>
	/// Mutes the music and freezes the player. After 2 seconds it shows the damnit view with the
	/// fail sound; after 2.5 more it spends the money item, requests an interstitial ad and shows
	/// the game-over view.
	/// </summary>
	IEnumerator DamnitCoroutine()
	{
		if(_inputPanel.activeSelf)
		{
			_inputPanel.SetActive(false);
		}

		_bgmSounds._audioSource.volume = 0;
		_floatingEnemyManager.PlayerDead();

		_player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		_player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		yield return new WaitForSeconds(2);

		_gameoverPanel.SetActive(true);
		_gameoverPanel.GetComponent<CGameoverPanel>().ShowDamnit();
		_effectSounds.EffectPlay(Sounds.Fail);

		yield return new WaitForSeconds(2.5f);

		if(isHaveItem[0])
		{
			isHaveItem[0] = false;
			_itemImages[0].gameObject.SetActive(false);
			_moneyItem.gameObject.SetActive(false);
		}

		GameObject.FindGameObjectWithTag("GOOGLE_ADS").GetComponent<CGoogleAdsManager>().OnInterstitialAdOn();
		_gameoverPanel.GetComponent<CGameoverPanel>().ShowGameover();

	}

	public void ValueChangeCheck()
	{
		// The slider value is truncated to an int, so 7 gives a rotation of 0.5 + 0.35 = 0.85,
		// saved immediately.
		int value = (int)_slider.value;
		Debug.Log("sensitivity value : " + value);
		_player._sensitivityRot = 0.5f + 0.05f * value;
		PlayerPrefs.SetInt("SENSITIVITY", value);
		PlayerPrefs.Save();
		_sensitivityText.text = value.ToString();
	}
	
	/// <summary>
	/// Loops until stopped by name. It adds a fixed 0.1 per wait instead of measuring real time and
	/// formats one decimal, such as "12.3 SEC".
	/// </summary>
	IEnumerator TimeCoroutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			time += 0.1f;
			_timeText.text = $"{time.ToString("N1")} SEC";
		}
	}

	public void ItemCountUp()
	{
		// The count is kept by the letter panel, not in itemCount here.
		_letterPanel.LetterItemCountUp();
	}

	public void ItemKeyboardCountUp()
	{
		// Each pickup adds one use of the input panel, which OnInputButtonClick consumes.
		itemKeyboardCount++;

		_itemKeyboardText.text = itemKeyboardCount.ToString();
	}

	public void ItemGoldCountUp(int value) {
		// Holding the money item doubles gold: a pickup worth 10 adds 20, both to the on-screen
		// total and to the user's stored gold.
		if(isHaveItem[0])
			value = value * 2;

		itemGold += value;
		_itemGoldText.text = itemGold.ToString();
		CUser.user.UpGold(value);
	}


}
