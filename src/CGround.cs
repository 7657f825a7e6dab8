/*
 * Builds one plain ground piece at runtime. The generator instantiates it, then may call
 * SetPosition to raise or lower it, SetMove to give it either a cloud or a vertical oscillation,
 * and SetItem or SetItemGold to fill its item point. Each of these reseeds the shared
 * UnityEngine.Random from the current millisecond plus groundIdx, so the generator has to assign
 * groundIdx before calling them.
 */
using System.Collections;
using System;

using UnityEngine;

public class CGround : MonoBehaviour {
    /// <summary>
    /// Placement index assigned by the generator right after instantiation. It is mixed into every
    /// seed here so that neighbouring pieces made in the same millisecond draw different values.
    /// </summary>
    public int groundIdx;

    /// <summary>
    /// Set only when SetMove picks oscillation; the cloud branch leaves it false.
    /// </summary>
    public bool isMoving;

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

    private void Awake() {
        isMoving = false;
    }

    /// <summary>
    /// 땅의 높낮이를 설정해주는 함수
    /// </summary>
    /// <param name="range">범위</param>
    /// <param name="distance">간격</param>
    public float SetPosition(float range, float distance, int pivot) {
        // Reseeding resets the global Unity generator, so any later draw from UnityEngine.Random
        // anywhere continues from this seed.
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + pivot + groundIdx);
        float temp = UnityEngine.Random.Range(-range, range);

        // The offset is distance times a draw in [-range, range]. With distance 2 and a draw of
        // 0.4, the piece moves up 0.8, and the caller adds the same 0.8 to its next placement
        // height.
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
        // An int Range excludes its upper bound, so this is a 50/50 choice between a cloud and
        // oscillation.
        int temp2 = UnityEngine.Random.Range(0, 2);

        if (temp2 == 0) {
            this.MakeCloud();
        } else {
            this.isMoving = true;

            // Amplitude is at least 0.5 and speed at least 0.1 units per second; the upper bounds
            // come from the caller.
            float range_ = UnityEngine.Random.Range(0.5f, range);
            float speed_ = UnityEngine.Random.Range(0.1f, speed);

            StartCoroutine(this.MoveGround(range_, speed_));
        }
    }

    /// <summary>
    /// 아이템 갯수 제어 함수
    /// </summary>
    /// <param name="percent"></param>
    public void SetItem(int percent) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + groundIdx);
        int random = UnityEngine.Random.Range(0, 10000);

        // Reduces 0..9999 to 0..99, so percent reads as a chance out of 100: 20 gives about one
        // keyboard item in five, 100 always gives one, and 0 never does.
        random %= 100;
        if(random< percent) {
            // Spawned as a child of this piece, then moved under genPoint so it rides along if the
            // piece oscillates.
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
        // Only draws of 0..4000 pass, so gold appears on about 40 percent of calls.
        if(random > 4000) {
            return;
        }
        random %= 100;

        // A remainder of 0..4 (about 5 percent) picks itemGoldPref[2], and 5..19 (about 15
        // percent) picks itemGoldPref[1]. The rest pick itemGoldPref[0], so the array needs three
        // entries.
        if (random <= 4) {
            GameObject item = Instantiate(
                this.itemGoldPref[2],
                genPoint.transform.position,
                Quaternion.identity,
                this.gameObject.transform
               );

            item.transform.SetParent(genPoint.transform);
        } else if (random <= 19) {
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

    private void MakeCloud() {
        // Not reseeded; it continues from the seed SetMove just set.
        int number = UnityEngine.Random.Range(0, 1000);

        // A quarter of draws leave the piece bare. Of the rest, remainders 1 and 3 pick clouds[1]
        // and remainder 2 picks clouds[0], so clouds[1] appears about twice as often.
        if(number % 4 == 0) {
            return;
        }

        float tempX = UnityEngine.Random.Range(0f, 2f);
        float tempY = UnityEngine.Random.Range(0f, 2f);

        // The cloud lands 0..2 units right of and above the piece's origin, at the same depth.
        Vector3 cloudPos = new Vector3(this.transform.position.x + tempX, this.transform.position.y + tempY, this.transform.position.z);

        GameObject cloud = Instantiate(
                this.clouds[number % 2],
                cloudPos,
                Quaternion.identity
               );

        cloud.transform.SetParent(this.gameObject.transform);

    }

    /// <summary>
    /// Bounces between the starting y plus and minus range at speed units per second, moving up
    /// first. The loop never exits by itself, so it runs until the object is destroyed.
    /// </summary>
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
                    // Turning around still costs one frame because of the yield below; the down
                    // branch then runs in the same loop pass.
                    isUp = false;
                }

                yield return null;
            }

            if(isUp == false) {
                if (pos.position.y > minPos) {
                    pos.position -= new Vector3(0, Time.deltaTime * speed, 0);
                } else {
                    isUp = true;
                }

                yield return null;
            }
        }
    }
}
