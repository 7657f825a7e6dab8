/*
 * Shows the win screen. It plays the "Win" animation, awards or withholds a bag, and records the
 * round. Outside the tutorial it saves and displays score and time, reports progress, score and
 * time to the leaderboard manager for the current mode, and pays one-time gold for finishing fast
 * enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCorrectPanel : MonoBehaviour {
	public Image _bagImage;
	public Sprite[] _bagSprites;
	public Text _scoreText;
	public Text _bestScoreText;

	public Text _timeText;
	public Text _bestTimeText;

	private CGooglePlayManager _googlePlayManager;

	public Animator _anim;


	void Start()
	{

	}

	void OnEnable()
	{
		_anim.Play( "Win" );
	}

	void OnDisable()
	{
	}

	public void SetNothingImage()
	{
		// Sprite 6 is the "no bag" image shared by both methods, so _bagSprites needs at least
		// seven entries.
		_bagImage.sprite = _bagSprites[6];
	}
	public void SetBagImage( int idx )
	{
		// At six or more bags held, the player gets only the "no bag" image and UpBag is not
		// called.
		if( 6 <= CUser.user.GetBagCount() )
		{
			_bagImage.sprite = _bagSprites[6];
			return;
		}

		_bagImage.sprite = _bagSprites[idx];
		CUser.user.UpBag( idx );
	}

	public void SetScores()
	{

		_googlePlayManager = GameObject.FindGameObjectWithTag( "GOOGLEPLAY_MANAGER" ).GetComponent< CGooglePlayManager >();

		if( CSceneData.sceneName == "TutorialGame" )
		{
			// The tutorial only reports its progress. It saves no score and leaves the text fields
			// unchanged.
			_googlePlayManager.ReportProgressTutorial();
		}
		else
		{
			// The score and time are saved before the best values are read, so a new record shows
			// at once. "N1" formats times to one decimal place.
			CUser.user.SetScoreAndTime( CGameManager.pastIdx, CGameManager.time );

			_scoreText.text = CGameManager.pastIdx.ToString();
			_bestScoreText.text = CUser.user.GetBestScore().ToString();
			_timeText.text = CGameManager.time.ToString("N1");
			_bestTimeText.text = CUser.user.GetBestTime().ToString("N1");

			if( CSceneData.sceneName == "EasyGame" )
			{
				_googlePlayManager.ReportProgressNewbies();
				_googlePlayManager.ReportScoreNewbies( CGameManager.pastIdx );
				_googlePlayManager.ReportTimeNewbies( CGameManager.time );


				// One-time rewards: Easy within 150 s pays 2000 G, Normal within 200 s pays 5000
				// G, and Hard within 250 s pays 10000 G. Each is guarded by its own done flag. For
				// example, an Easy time of 149.6 qualifies the first time only.
				if( CGameManager.time <= 150.0f )
				{
					if( !CUser.user.GetNewbieMasterDone() )
					{
						CUser.user.UpGold( 2000 );
						CUser.user.SetNewbieMasterDone();
						_googlePlayManager.ReportProgressNewbieMaster();
					}
				}
			}
			else if( CSceneData.sceneName == "NormalGame" )
			{
				_googlePlayManager.ReportProgressAmateur();
				_googlePlayManager.ReportScoreAmateur( CGameManager.pastIdx );
				_googlePlayManager.ReportTimeAmateur( CGameManager.time );

				if( CGameManager.time <= 200.0f )
				{
					if( !CUser.user.GetAmateurMasterDone() )
					{
						CUser.user.UpGold( 5000 );
						CUser.user.SetAmateurMasterDone();
						_googlePlayManager.ReportProgressAmateurMaster();
					}
				}
			}
			else if( CSceneData.sceneName == "HardGame" )
			{
				_googlePlayManager.ReportProgressProfessional();
				_googlePlayManager.ReportScoreProfessional( CGameManager.pastIdx );
				_googlePlayManager.ReportTimeProfessional( CGameManager.time );

				if( CGameManager.time <= 250.0f )
				{
					if( !CUser.user.GetProfessionalMasterDone() )
					{
						CUser.user.UpGold( 10000 );
						CUser.user.SetProfessionalMasterDone();
						_googlePlayManager.ReportProgressProfessionalMaster();
					}
				}
			}
		}
	}
}
