/*
 * Drives a touch-controlled jumping character. A drag while grounded aims and charges a launch,
 * shown by an arrow image and a row of trajectory dots, and releasing applies the charge as a
 * physics impulse. Update reads input and picks sprites from vertical speed, while collision
 * callbacks handle landing, scoring, parenting to the platform and one-time score rewards.
 * playerState indexes the current form's sprite array. Switching forms swaps that array and
 * notifies the ground generator, since special grounds end the game unless their type matches the
 * form index. Several UI panels and buttons block all input while active or pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class CPlayer : MonoBehaviour {
    public float _sensitivityRot;
    public Image _spinnerImage;
    public Image _spinImage;
    public Sprite[] _spinnerSprites;
    /// <summary>
    /// Number of forms the change button cycles through: 3 in the EasyGame scene, 4 otherwise, set
    /// in Start.
    /// </summary>
    private int playerImageCount;
    public Sprite[] _arrowKind;
    public CFloatingEnemyManager _floatingEnemyManager;
    public GameObject _pausePanel;
    public GameObject _howToPanel;
    public GameObject _cartoonPanel;
    public Image _uhoh;
    public Text _scoreText;
    public CGroundGenerator _groundGenerator;
    public CGameManager _gameManager;
    private SpriteRenderer _sRenderer;
    private Rigidbody2D _rBody;
    private Vector3 firstPoint;
    private Vector3 secondPoint;
    /// <summary>
    /// Index 0 to 4 into currSprite and the item sprites: 0 at rest, 1 while charging or just
    /// landed, 2 on launch, 3 while airborne vertical speed is between -3 and 3, 4 when falling
    /// faster than 3.
    /// </summary>
    private int playerState;
    private bool isGround;
    private bool isJump;
    private bool isPressed;
    /// <summary>
    /// Static, so it is shared by every instance; set when a special ground's type does not match
    /// the form.
    /// </summary>
    public static bool isDead;
    public Sprite[] Sprite_0;
    public Sprite[] Sprite_1;
    public Sprite[] Sprite_2;
    public Sprite[] Sprite_3;
    /// <summary>
    /// Form index, static and compared against CGroundSpecial.type on landing; OnChangeButtonClick
    /// and ChangeRabbit keep it in step with currSprite.
    /// </summary>
    public static int currSpriteIdx;
    /// <summary>
    /// One of Sprite_0 to Sprite_3; each must hold at least five sprites, one per playerState.
    /// </summary>
    private Sprite[] currSprite;
    public int _numOfTrajectoryPoints;
    private List<GameObject> trajectoryPoints;
    public GameObject _trajectoryPointPrefab;
    public CPointerListener _pauseButtonPointer;
    public CPointerListener _inputButtonPointer;
    public CPointerListener _helpButtonPointer;
    public Animator _transformAnim;
    public CFollowCamera _followCamera;
    public Image _arrowImage;
    public CPlayerItem _moneyItem;
    public CPlayerItem _policeItem;
    public CPlayerItem _fallItem;
    public CPlayerItem _colorItem;
    public GameObject[] _jumpEffectPrefs;
    public GameObject _jumpEffectPoint;

    public AudioSource _audioSource;
    public AudioClip[] _audioClips;
    public AudioSource _transFormAudio;

    /// <summary>
    /// Multiplies the drag vector in GetForceFrom and also sets the minimum launch strength, which
    /// is 1.5 times this value.
    /// </summary>
    public float _powerFactor = 2.0f;
    public float MAX_POWER = 4.0f;
    /// <summary>
    /// Launch impulse computed while dragging in SetTrajectoryPoints and applied by Jump on
    /// release; zeroed on each new touch so a tap without movement cannot reuse an old value.
    /// </summary>
    private Vector2 _force;
    private Vector3 lastMousePos = Vector3.zero;

    /// <summary>
    /// isDead is static, so it is cleared here to start each scene load alive.
    /// </summary>
    void Awake() {
        _sRenderer = GetComponent<SpriteRenderer>();
        _rBody = GetComponent<Rigidbody2D>();
        playerState = 0;
        isGround = false;
        isJump = true;
        isPressed = false;
        isDead = false;
    }


    /// <summary>
    /// Creates the trajectory dots up front and hidden, so SetTrajectoryPoints only repositions and
    /// shows existing objects.
    /// </summary>
    void Start() {
        _spinImage.gameObject.SetActive(false);
        trajectoryPoints = new List<GameObject>();
        for (int i = 0; i < _numOfTrajectoryPoints; i++) {
            GameObject point = Instantiate(_trajectoryPointPrefab);
            Renderer rend = point.GetComponent<Renderer>();
            rend.enabled = false;
            trajectoryPoints.Insert(i, point);
        }
        if (CSceneData.sceneName == "EasyGame") {
            playerImageCount = 3;
        }
        else {
            playerImageCount = 4;
        }
        _uhoh.gameObject.SetActive(false);
        currSprite = Sprite_0;
        currSpriteIdx = 0;
        // Tells the ground generator the starting form, the same call made after every form
        // change.
        _groundGenerator.PlayerChanged();
    }
    void Update() {

        // Any pressed on-screen button or open panel blocks gameplay for this frame, including the
        // airborne form switch and sprite updates.
        if (_inputButtonPointer.pressed || _pauseButtonPointer.pressed || _helpButtonPointer.pressed ||
            _pausePanel.activeSelf || _gameManager._inputPanel.gameObject.activeSelf || _howToPanel.activeSelf || _cartoonPanel.activeSelf) {
            return;
        }

        if (isDead == true) {
            return;
        }
        // Aiming works only while standing on ground and reads just the first touch.
        if (Input.touchCount > 0 && isGround == true) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                isPressed = true;
                _force = Vector2.zero;
                // Stops a pending landing animation so its delayed switch to the idle sprite does
                // not override the charging sprite.
                StopCoroutine("LandingCoroutine");
                playerState = 1;
                SpriteChange(playerState);
                firstPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                lastMousePos = firstPoint;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {
                // Ignores moves from a touch that did not begin while grounded and unblocked.
                if (!isPressed) {
                    return;
                }
                secondPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                lastMousePos = secondPoint;
                Vector3 force = GetForceFrom(firstPoint, secondPoint);
                // Negated so the launch goes opposite to the drag direction.
                force = -force;
                SetTrajectoryPoints(transform.position, force / _rBody.mass);
                _arrowImage.enabled = true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                if (!isPressed) {
                    return;
                }
                // A weak charge cancels: with _powerFactor 2 the threshold is 3, so releasing with
                // a _force magnitude below 3 returns to the idle sprite without jumping.
                if (_force.magnitude < 1.5f * _powerFactor) {
                    playerState = 0;
                    SpriteChange(playerState);
                    isPressed = false;
                    _arrowImage.fillAmount = 0;
                    _arrowImage.enabled = false;
                }
                else {
                    isPressed = false;
                    _arrowImage.fillAmount = 0;
                    _arrowImage.enabled = false;
                    Jump();
                }
            }
            // Keeps the camera informed whether a drag is in progress.
            _followCamera._cameraIsPressed = isPressed;
        }
        // In the air, Fire1 switches form and the sprite follows vertical velocity.
        if (isGround == false) {
            if (Input.GetButtonDown("Fire1")) {
                OnChangeButtonClick();
            }
            IsJumpDown(_rBody.velocity.y);
        }
        else {
            if (isJump == true) {
                // Back on ground after a jump, once horizontal motion has stopped exactly, returns
                // to the idle sprite and hides the dots.
                if (_rBody.velocity.x == 0) {
                    isJump = false;
                    playerState = 0;
                    SpriteChange(playerState);
                    for (int i = 0; i < _numOfTrajectoryPoints; i++) {
                        trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies the stored _force as an instant impulse; state 2 also plays the jump sound and
    /// spawns the take-off effect through SpriteChange.
    /// </summary>
    private void Jump() {
        isJump = true;
        _rBody.AddForce(_force, ForceMode2D.Impulse);
        playerState = 2;
        SpriteChange(playerState);
    }
    /// <summary>
    /// Scales the drag by _powerFactor and clamps its length to MAX_POWER. With defaults, a drag of
    /// (-2, -1) gives (-4, -2), length about 4.47, which is clamped to length 4 in the same
    /// direction.
    /// </summary>
    Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos) {
        Vector2 force = (new Vector2(toPos.x, toPos.y) - new Vector2(fromPos.x, fromPos.y)) * _powerFactor;
        if (force.magnitude > MAX_POWER) {
            force = force.normalized * MAX_POWER;
        }
        return force;
    }
    /// <summary>
    /// Computes _force and draws the aim preview. The velocity angle is multiplied by
    /// _sensitivityRot, so with sensitivity 1 _force equals pVelocity. The dots follow a ballistic
    /// path from pStartPosition at times 0.1, 0.2 and onward in seconds, each 0.05 smaller than the
    /// last.
    /// </summary>
    void SetTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity) {
        float velocity = Mathf.Sqrt((pVelocity.x * pVelocity.x) + (pVelocity.y * pVelocity.y));
        Vector3 onlyTrajectory = secondPoint - firstPoint;
        float angle = Mathf.Rad2Deg * Mathf.Atan2(pVelocity.y, pVelocity.x) * _sensitivityRot;
        float time = 0f;
        time += 0.1f;
        if (_numOfTrajectoryPoints != trajectoryPoints.Count) {
            int dist = Mathf.Abs(_numOfTrajectoryPoints - trajectoryPoints.Count);
            for (int i = 0; i < dist; i++) {
                trajectoryPoints.RemoveAt(trajectoryPoints.Count - 1);
            }
        }
        float fx = velocity * Mathf.Cos(angle * Mathf.Deg2Rad);
        float fy = velocity * Mathf.Sin(angle * Mathf.Deg2Rad);
        _force = new Vector2(fx, fy);
        // Below the launch threshold the dots are hidden and the arrow shows empty, matching the
        // cancel check on release.
        if (_force.magnitude < 1.5f * _powerFactor) {
            for (int i = 0; i < _numOfTrajectoryPoints; i++) {
                trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
            }
            _arrowImage.enabled = true;
            _arrowImage.fillAmount = 0;
            return;
        }
        _arrowImage.enabled = true;
        _arrowImage.rectTransform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(pVelocity.y, pVelocity.x) * Mathf.Rad2Deg * _sensitivityRot);
        // Fill grows with raw drag length, not the clamped force: a 1-unit drag with defaults
        // gives 1 / 4 * 2 = 0.5. Image clamps fill at 1, which picks the second arrow sprite.
        _arrowImage.fillAmount = onlyTrajectory.magnitude / MAX_POWER * _powerFactor;
        if (_arrowImage.fillAmount == 1.0f) {
            _arrowImage.sprite = _arrowKind[1];
        }
        else {
            _arrowImage.sprite = _arrowKind[0];
        }

        float scale = 1.0f;
        for (int i = 0; i < _numOfTrajectoryPoints; i++) {
            float dx = velocity * time * Mathf.Cos(angle * Mathf.Deg2Rad);
            // Vertical offset is v·sin(angle)·t minus g·t²/2, with g the global gravity magnitude
            // scaled by this body's gravityScale.
            float dy = velocity * time * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * _rBody.gravityScale * time * time / 2.0f);
            // The dots are always placed at z = 2.
            Vector3 pos = new Vector3(pStartPosition.x + dx, pStartPosition.y + dy, 2);
            trajectoryPoints[i].transform.position = pos;
            trajectoryPoints[i].GetComponent<Renderer>().enabled = true;
            trajectoryPoints[i].transform.localScale = new Vector3(scale, scale, 1);
            time += 0.1f;
            scale -= 0.05f;
        }
    }
    /// <summary>
    /// Picks the airborne sprite from vertical speed: -5 gives state 4, 1 gives state 3, and 3 or
    /// more leaves the current state unchanged.
    /// </summary>
    private void IsJumpDown(float value) {
        if (value < -3) {
            playerState = 4;
            SpriteChange(playerState);
        }
        else if (value < 3) {
            playerState = 3;
            SpriteChange(playerState);
        }
    }
    /// <summary>
    /// Sets the body sprite for a state and passes the same state to the active items; an unknown
    /// index changes no body sprite but still reaches the items.
    /// </summary>
    private void SpriteChange(int idx) {
        switch (idx) {
            case 0:
                _sRenderer.sprite = currSprite[0];
                break;
            case 1:
                _sRenderer.sprite = currSprite[1];
                break;
            case 2:
                // Only the launch state plays a sound, and only when the user's effect setting is
                // on.
                if (CUser.user.GetEffectOnOff()) {
                    _audioSource.clip = _audioClips[0];
                    _audioSource.Play();
                }
                _sRenderer.sprite = currSprite[2];
                SetJumpEffect(true);
                break;
            case 3:
                _sRenderer.sprite = currSprite[3];
                break;
            case 4:
                _sRenderer.sprite = currSprite[4];
                break;
            default:
                break;
        }
        SetPlayerItems(idx);
    }
    /// <summary>
    /// Landing pose: shows state 1 and the landing effect for 0.2 seconds, then idles. It is
    /// started by name so Update can stop it by name when a new touch begins.
    /// </summary>
    IEnumerator LandingCoroutine() {
        playerState = 1;
        SpriteChange(playerState);
        SetJumpEffect(false);
        yield return new WaitForSeconds(0.2f);
        playerState = 0;
        SpriteChange(playerState);
    }
    private void OnCollisionEnter2D(Collision2D collision) {
        // Both ground tags count as standing; other collisions are ignored.
        if (collision.gameObject.tag=="GROUND" || collision.gameObject.tag =="SPECIAL_GROUND") {
            isGround = true;
            isJump = false;
            if (collision.gameObject.tag == "GROUND")
                CGameManager.currIdx = collision.gameObject.GetComponent<CGround>().groundIdx;
            else {
                // A special ground is fatal unless its type equals the current form index; the
                // return skips scoring, parenting and the landing animation.
                if (currSpriteIdx != collision.gameObject.GetComponent<CGroundSpecial>().type) {
                    isDead = true;
                    _gameManager.ShowGameover(3);
                    return;
                }
                CGameManager.currIdx = collision.gameObject.GetComponent<CGroundSpecial>().groundIdx;
            }
            // The score shown is the index of the ground landed on, and the same index drives
            // further ground generation.
            _scoreText.text = CGameManager.currIdx.ToString();
            _groundGenerator.CallGenerate(CGameManager.currIdx);
            

            if (CUser.user.GetEffectOnOff()) {
                _audioSource.clip = _audioClips[1];
                _audioSource.Play();
            }
            StartCoroutine("LandingCoroutine");
            // Parenting to the ground makes the player ride along if it moves; OnCollisionExit2D
            // undoes it.
            transform.SetParent(collision.transform);
            for (int i = 0; i < _numOfTrajectoryPoints; i++) {
                trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
            }
            // Only the first landing on a new ground index moves enemies on and checks rewards;
            // landing again on the same ground skips this.
            if (CGameManager.currIdx != CGameManager.pastIdx) {
                
                CGameManager.pastIdx = CGameManager.currIdx;
                
                _floatingEnemyManager.PlayerMoved();
                // Each scene has one threshold: 500, 700 or 1000. A per-user flag makes its
                // UpItems grants of 5, 10 or 20 for indexes 0 to 3, and its progress report,
                // happen once.
                if (CGameManager.pastIdx >= 500 && CSceneData.sceneName == "EasyGame") {
                    if (CUser.user.GetNewbieJumperDone() == false) {
                        CUser.user.UpItems(5, 0, 0);
                        CUser.user.UpItems(5, 1, 0);
                        CUser.user.UpItems(5, 2, 0);
                        CUser.user.UpItems(5, 3, 0);
                        CUser.user.SetNewbieJumperDone();
                        GameObject.FindGameObjectWithTag("GOOGLEPLAY_MANAGER").GetComponent<CGooglePlayManager>().ReportProgressNewbieJumper();
                    }
                }
                else if(CGameManager.pastIdx >= 700 && CSceneData.sceneName == "NormalGame") {
                    if(CUser.user.GetAmateurJumperDone() == false) {
                        CUser.user.UpItems(10, 0, 0);
                        CUser.user.UpItems(10, 1, 0);
                        CUser.user.UpItems(10, 2, 0);
                        CUser.user.UpItems(10, 3, 0);
                        CUser.user.SetAmateurJumperDone();
                        GameObject.FindGameObjectWithTag("GOOGLEPLAY_MANAGER").GetComponent<CGooglePlayManager>().ReportProgressAmateurJumper();
                    }
                    
                }
                else if(CGameManager.pastIdx >= 1000 && CSceneData.sceneName == "HardGame") {
                    if (CUser.user.GetProfessionalJumperDone() == false) {
                        CUser.user.UpItems(20, 0, 0);
                        CUser.user.UpItems(20, 1, 0);
                        CUser.user.UpItems(20, 2, 0);
                        CUser.user.UpItems(20, 3, 0);
                        CUser.user.SetProfessionalJumperDone();
                        GameObject.FindGameObjectWithTag("GOOGLEPLAY_MANAGER").GetComponent<CGooglePlayManager>().ReportProgressProfessionalJumper();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Leaving either ground tag marks the player airborne and detaches it from the platform.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision) {
        if (collision.gameObject.tag == "GROUND" || collision.gameObject.tag == "SPECIAL_GROUND") {
            isGround = false;
            if (collision.gameObject.tag == "GROUND") {
                transform.SetParent(null);
            }
            if (collision.gameObject.tag == "SPECIAL_GROUND") {
                transform.SetParent(null);
            }
        }
    }
    /// <summary>
    /// Cycles to the next form: pre-increment then modulo, so in EasyGame index 2 wraps to 0, and
    /// elsewhere 3 wraps to 0. The current playerState is kept, so the new form shows its matching
    /// pose at once.
    /// </summary>
    public void OnChangeButtonClick() {
        if (isDead) {
            return;
        }
        _transformAnim.Play("Transform");
        if (CUser.user.GetEffectOnOff()) {
            _transFormAudio.Play();
        }
        currSpriteIdx = ++currSpriteIdx % playerImageCount;
        // Restarting keeps the spin image up for 0.13 seconds after the latest click, not the
        // first.
        StopCoroutine("SpinImageCoroutine");
        StartCoroutine("SpinImageCoroutine");
        _spinnerImage.sprite = _spinnerSprites[currSpriteIdx];
        switch (currSpriteIdx) {
            case 0:
                currSprite = Sprite_0;
                break;
            case 1:
                currSprite = Sprite_1;
                break;
            case 2:
                currSprite = Sprite_2;
                break;
            case 3:
                currSprite = Sprite_3;
                break;
            default:
                break;
        }
        _groundGenerator.PlayerChanged();
        _sRenderer.sprite = currSprite[playerState];
    }
    /// <summary>
    /// Sets a form directly, without the animation, sound or spin flash. A type outside 0 to 3
    /// keeps the current form but still refreshes the sprites and the generator.
    /// </summary>
    public void ChangeRabbit(int type) {
        switch (type) {
            case 0:
                currSpriteIdx = 0;
                currSprite = Sprite_0;
                break;
            case 1:
                currSpriteIdx = 1;
                currSprite = Sprite_1;
                break;
            case 2:
                currSpriteIdx = 2;
                currSprite = Sprite_2;
                break;
            case 3:
                currSpriteIdx = 3;
                currSprite = Sprite_3;
                break;
            default:
                break;
        }
        _spinnerImage.sprite = _spinnerSprites[currSpriteIdx];
        _groundGenerator.PlayerChanged();
        _sRenderer.sprite = currSprite[playerState];
    }
    public void ShowUhoh() {
        _uhoh.gameObject.SetActive(true);
    }
    public void ShowNotUhoh() {
        _uhoh.gameObject.SetActive(false);
    }
    /// <summary>
    /// Briefly shows the spin image; run by name so a new form change can restart it.
    /// </summary>
    IEnumerator SpinImageCoroutine() {
        _spinImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.13f);
        _spinImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each item mirrors the player's pose index, but only while its object is active; every
    /// itemSprites array needs an entry for each state used.
    /// </summary>
    private void SetPlayerItems(int pindex) {
        if (_moneyItem.gameObject.activeSelf) {
            _moneyItem.SetItem(pindex);
        }
        if (_policeItem.gameObject.activeSelf) {
            _policeItem.SetItem(pindex);
        }
        if (_fallItem.gameObject.activeSelf) {
            _fallItem.SetItem(pindex);
        }
        if (_colorItem.gameObject.activeSelf) {
            _colorItem.SetItem(pindex);
        }
    }
    /// <summary>
    /// Spawns prefab 0 on take-off and prefab 1 on landing at the effect point, with no parent.
    /// </summary>
    private void SetJumpEffect(bool isJumpUp) {
        if (isJumpUp) {
            Instantiate(_jumpEffectPrefs[0], _jumpEffectPoint.transform.position, Quaternion.identity);
        }
        else {
            Instantiate(_jumpEffectPrefs[1], _jumpEffectPoint.transform.position, Quaternion.identity);
        }
    }
}
