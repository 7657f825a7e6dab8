/*
 * Special ground piece tied to one player form through type. On Start and on every ChangeState
 * message, it pauses its Animator unless CPlayer.currSpriteIdx equals type. If a living player
 * touches it in a different form, it disables its collider, releases any child CFloatingEnemy, and
 * spins away until it is destroyed. Height, movement and item setup follow the plain ground piece,
 * except that oscillation speed also grows with SpeedUp and gold is rarer but tilted toward the
 * better prefabs.
 */
using System.Collections;
using System;
using UnityEngine;

public class CGroundSpecial : MonoBehaviour {
    /// <summary>
    /// Spin rate used in DeleteCoroutine; 360 is one full turn per second.
    /// </summary>
    public float degreesPerSec = 360f;

    // 이 값으로 각 ground마다 다른 위치, 움직임
    public int groundIdx;

    // 이 Ground의 타입 (0(special), 1, 2, 3, 4)
    public int type;

    public bool isMoving;

    /// <summary>
    /// Found among the children in Awake. ChangeState dereferences it, so the prefab needs an
    /// Animator on itself or a child.
    /// </summary>
    private Animator anim;
    // 땅에서 아이템이 최초 생성되는 위치
    public GameObject genPoint;
    // 땅에서 enemy 생성 되는지점
    public GameObject enemyPoint;

    // 아이템
    public GameObject itemPref;

    // 키보드 아이템
    public GameObject itemKeyboatdPref;

    // Gold
    public GameObject[] itemGoldPref;

    public GameObject[] clouds;

    void Awake() {
        this.anim = GetComponentInChildren<Animator>();

        this.isMoving = false;
    }

    void Start() {
        // Applies the paused or playing state once at spawn; later form changes arrive as
        // ChangeState messages from a generator.
        this.ChangeState();
    }

    /// <summary>
    /// 땅의 높낮이를 설정해주는 함수
    /// </summary>
    /// <param name="range">범위</param>
    /// <param name="distance">간격</param>
    public float SetPosition(float range, float distance, int pivot) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + pivot + groundIdx);
        float temp = UnityEngine.Random.Range(-range, range);

        GetComponent<Transform>().position += new Vector3(0, distance * temp, 0);

        return distance * temp;
    }

    /// <summary>
    /// 지형 자체의 움직을 제어하는 함수
    /// </summary>
    /// <param name="range">범위</param>
    /// <param name="distance">간격</param>
    /// <param name="speed">스피드</param>
    public void SetMove(float range, float distance, float speed, int pivot) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + pivot + groundIdx);
        int temp2 = UnityEngine.Random.Range(0, 2);

        if (temp2 == 0) {
            this.MakeCloud();
        } else {
            this.isMoving = true;

            float range_ = UnityEngine.Random.Range(0.5f, range);
            // The upper speed bound is speed plus SpeedUp: with speed 1 and SpeedUp 2, the speed
            // is drawn from 0.1..3.
            float speed_ = UnityEngine.Random.Range(0.1f, speed + this.SpeedUp());

            StartCoroutine(this.MoveGround(range_, speed_));
        }
    }

    private IEnumerator MoveGround(float range, float speed) {
        Transform pos = GetComponent<Transform>();

        float maxPos = pos.position.y + range;
        float minPos = pos.position.y - range;

        bool isUp = true;

        while (true) {
            if (isUp == true) {
                if (pos.position.y < maxPos) {
                    pos.position += new Vector3(0, Time.deltaTime * speed, 0);
                } else {
                    isUp = false;
                }

                yield return null;
            }

            if (isUp == false) {
                if (pos.position.y > minPos) {
                    pos.position -= new Vector3(0, Time.deltaTime * speed, 0);
                } else {
                    isUp = true;
                }

                yield return null;
            }
        }
    }

    /// <summary>
    /// 아이템 갯수 제어 함수
    /// </summary>
    /// <param name="percent"></param>
    public void SetItem(int percent) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + groundIdx);
        int random = UnityEngine.Random.Range(0, 10000);

        random %= 100;
        if (random < percent) {
            GameObject item = Instantiate(
                this.itemKeyboatdPref,
                genPoint.transform.position,
                Quaternion.identity,
                this.gameObject.transform
               );

            item.transform.SetParent(genPoint.transform);
        } else {
            GameObject item = Instantiate(
                this.itemPref,
                genPoint.transform.position,
                Quaternion.identity,
                this.gameObject.transform
               );

            item.transform.SetParent(genPoint.transform);
        }
    }

    public void SetItemGold(int tempValue) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + tempValue);
        int random = UnityEngine.Random.Range(0, 10000);
        // Only draws of 0..3000 pass, so gold appears on about 30 percent of calls.
        if (random > 3000) {
            return;
        }
        random %= 100;
        // A remainder of 0..5 (about 6 percent) gives itemGoldPref[2], and 6..20 (about 15
        // percent) gives itemGoldPref[1]. The rest give itemGoldPref[0].
        if (random <= 5) {
            GameObject item = Instantiate(
                this.itemGoldPref[2],
                genPoint.transform.position,
                Quaternion.identity,
                this.gameObject.transform
               );

            item.transform.SetParent(genPoint.transform);
        } else if (random <= 20) {
            GameObject item = Instantiate(
                        this.itemGoldPref[1],
                        genPoint.transform.position,
                        Quaternion.identity,
                        this.gameObject.transform
                       );

            item.transform.SetParent(genPoint.transform);
        } else {
            GameObject item = Instantiate(
                        this.itemGoldPref[0],
                        genPoint.transform.position,
                        Quaternion.identity,
                        this.gameObject.transform
                       );

            item.transform.SetParent(genPoint.transform);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "PLAYER") {
            // A dead player never triggers removal.
            if (CPlayer.isDead == true) {
                return;
            }

            // Touching the piece in the matching form does nothing here; a mismatch starts
            // removal.
            if (CPlayer.currSpriteIdx != this.type) {
                // Turning the box collider off first stops further hits with this piece while it
                // flies off.
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;

                if (this.transform.GetComponentInChildren<CFloatingEnemy>() != null) {
                    // Detaching keeps the floating enemy from being carried away and destroyed
                    // with this piece.
                    this.transform.GetComponentInChildren<CFloatingEnemy>().transform.SetParent(null);
                }
                   

                StartCoroutine("DeleteCoroutine");
            }
        }
    }

    IEnumerator DeleteCoroutine() {
        float degree = UnityEngine.Random.Range(0f, 360);
        // Random unit direction in the XY plane, fixed for the whole fly-off.
        Vector3 dir = Quaternion.AngleAxis(degree, Vector3.forward) * Vector3.right;

        while (true) {
            float rotAmount = this.degreesPerSec * Time.deltaTime;
            float curRot = this.transform.localRotation.eulerAngles.z;

            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, curRot + rotAmount));

            // Moves at 25 units per second while shrinking x and y scale by 1 per second. A
            // unit-scale piece therefore lasts about one second before scale x turns negative, the
            // loop breaks and the object is destroyed.
            this.transform.position += dir * Time.deltaTime * 25;
            if (this.transform.localScale.x >= 0) {
                this.transform.localScale -= new Vector3(Time.deltaTime, Time.deltaTime, 0);
            } else {
                break;
            }

            yield return null;
        }

        Destroy(this.gameObject);
    }

    private void ChangeState() {
        if (CPlayer.currSpriteIdx != this.type) {
            // Speed 0 freezes the animation on its current frame; 1 resumes it.
            this.anim.speed = 0;
        } else {
            this.anim.speed = 1;
        }
    }

    private void MakeCloud() {
        int number = UnityEngine.Random.Range(0, 1000);

        if (number % 4 == 0) {
            return;
        }

        float tempX = UnityEngine.Random.Range(0f, 2f);
        float tempY = UnityEngine.Random.Range(0f, 2f);

        Vector3 cloudPos = new Vector3(this.transform.position.x + tempX, this.transform.position.y + tempY, this.transform.position.z);

        GameObject cloud = Instantiate(
                this.clouds[number % 2],
                cloudPos,
                Quaternion.identity
               );

        cloud.transform.SetParent(this.gameObject.transform);

    }

    private float SpeedUp() {
        // Extra speed bound for oscillation, from CGameManager.pastIdx divided by 100.
        return CGameManager.pastIdx / 100;
    }
}
