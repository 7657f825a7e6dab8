/*
 * Lays out the level as a row of ground slots spaced distance apart along x, starting at (0,
 * -2.4). Start and CallGenerate both run GenerateCoroutine. It trims the oldest tracked pieces,
 * builds a list of slot kinds, and places them either in a fixed order or, once idx / 7 reaches
 * INORDER, shuffled with one piece every 0.1 seconds. idx counts the slots placed; divided by 7 it
 * gives a level that is compared with the threshold fields to turn on height offsets, oscillation
 * and moving enemies. Every piece is added to GroundPrefabsList, which both trimming and
 * PlayerChanged walk.
 */
using System.Collections.Generic;
using System.Collections;
using System;

using UnityEngine;

/// <summary>
/// GroundPrefabs is indexed by slot kind: 0 plain ground, 1 to 4 special grounds, 5 the
/// back-and-forth enemy, 6 the sine enemy. It therefore needs seven entries. distance is both the x
/// step between slots and the scale for random height offsets.
/// </summary>
public class CGroundGenerator : MonoBehaviour {
    // Scene에서 불러온 ground의 종류 수
    private int groundImageCount;

    // ground의 종류
    public GameObject[] GroundPrefabs;

    // ground간의 간격
    public float distance;

    /// <summary>
    /// Level (idx / 7) from which batches are shuffled rather than laid out in fixed order; with 4
    /// this starts at idx 28.
    /// </summary>
    public int INORDER = 4;

    /// <summary>
    /// Levels at which plain ground gets a random height offset of up to 0.7 (POS_1) or 1.1 (POS_2)
    /// times distance. The MOV levels are where SetMove is called with an amplitude bound of 1
    /// (MOV_1) or 1.5 (MOV_2).
    /// </summary>
    public int NORMAL_POS_1 = 5;
    public int NORMAL_POS_2 = 7;
    public int NORMAL_MOV_1 = 9;
    public int NORMAL_MOV_2 = 11;

    /// <summary>
    /// The same four thresholds for special ground, each one level later than its plain
    /// counterpart.
    /// </summary>
    public int SPECIAL_POS_1 = 6;
    public int SPECIAL_POS_2 = 8;
    public int SPECIAL_MOV_1 = 10;
    public int SPECIAL_MOV_2 = 12;

    /// <summary>
    /// Levels at which enemies start moving. ENEMY_RANGE_CONS scales their movement bound, e.g. 1.5
    /// × 5 = 7.5 from level 8 on.
    /// </summary>
    public int ENEMY_MOV_1 = 4;
    public int ENEMY_MOV_2 = 8;
    public int ENEMY_RANGE_CONS = 5;

    public int ITEM_PERCENT = 50;

    // 다음 땅이 놓여질 위치
    public int idx;
    /// <summary>
    /// Next placement point. x grows by distance per slot, and y carries the sum of all height
    /// offsets so far, so terrain height follows a random walk.
    /// </summary>
    private Vector2 pos;

    // 화면 내 생성된 모든 ground들을 담을 리스트
    public List<GameObject> GroundPrefabsList;

    // Generate에 사용될 List
    private List<int> groundIdx;

    private void Awake() {
        this.GroundPrefabsList = new List<GameObject>();
        this.pos = new Vector2(0, -2.4f);
        // Starting at 1 puts the first batch at level 0, in the fixed order.
        this.idx = 1;

        // Easy scenes draw from three special prefabs; any other scene name uses four and adds
        // special 4 to each ordered batch.
        if (CSceneData.sceneName == "EasyGame") {
            this.groundImageCount = 3;
        } else {
            this.groundImageCount = 4;
        }
    }

    private void Start() {
        // First batch: one plain slot plus groundImageCount special slots, with no gaps or
        // enemies.
        StartCoroutine(this.GenerateCoroutine(1, this.groundImageCount, 0, 0, 0, 0));
    }

    public void CallGenerate(int currIdx) {
        // Builds only when the reported index is within 14 of the next placement index. For
        // example, idx 40 accepts currIdx 26..54, and any farther call does nothing.
        if (Mathf.Abs(currIdx - this.idx) > 14) {
            return;
        }

        // Levels 0 to 3 get ground only; from level 4 each batch also carries one enemy of each
        // kind.
        int tempIdx = this.idx / 7;
        if (tempIdx <= 3) {
            StartCoroutine(this.GenerateCoroutine(1, this.groundImageCount, 0, 0, 0, 0));
        } else if (tempIdx <= 16) {
            StartCoroutine(this.GenerateCoroutine(1, this.groundImageCount, 0, 1, 1, 0));
        } else {
            StartCoroutine(this.GenerateCoroutine(1, this.groundImageCount, 0, 1, 1, 0));
        }
    }

    private IEnumerator GenerateCoroutine(int common, int special, int space, int enemy1, int enemy2, int itemIdx) {
        // Trims to 20 tracked pieces before adding the batch, destroying the oldest first and
        // waiting one frame after each destroy.
        while (this.GroundPrefabsList.Count > 20) {
            GameObject temp = this.GroundPrefabsList[0];

            this.GroundPrefabsList.RemoveAt(0);
            Destroy(temp);

            yield return null;
        }

        UnityEngine.Random.InitState(DateTime.Now.Millisecond);
        // Drawn from 100..999, then reduced below to a position among the ground slots. That one
        // slot rolls the keyboard chance through SetItem instead of trying for gold.
        int item = UnityEngine.Random.Range(100, 1000);
        // Rebuilt for each batch and shared with GroundIdxShuffle, which reorders it in place.
        // Codes are 0 plain, 1 special, 2 gap, 3 and 4 enemies.
        this.groundIdx = new List<int>();

        // 생성할 Ground종류를 배치

            // common, special
            for (int i = 0; i < common; i++) {
                this.groundIdx.Add(0);
            }
            for (int i = 0; i < special; i++) {
                this.groundIdx.Add(1);
            }

            // space
            for (int i = 0; i < space; i++) {
                this.groundIdx.Add(2);
            }

            // enemy1, enemy2
            for (int i = 0; i < enemy1; i++) {
                this.groundIdx.Add(3);
            }
            for (int i = 0; i < enemy2; i++) {
                this.groundIdx.Add(4);
            }

        // With common 1 and special 4, a draw of 537 gives 537 % 5 = 2, so the third ground slot
        // gets the item roll. Gap and enemy slots are not counted, so item always names a ground
        // slot.
        item %= (common + special);

        int tempIdx = this.idx / 7;
        // For example, idx 30 gives level 4, which reaches INORDER 4.
        if (tempIdx >= INORDER) {
                // 순서 랜덤으로 섞기
                this.GroundIdxShuffle();

                int tempItemIdx = 0;

                // Each shuffled batch opens with an extra random special piece ahead of the
                // shuffled slots. The batch therefore advances idx by the slot count plus one: 1 +
                // 4 + 1 + 1 codes give 8.
                this.GenerateSpecialGround(0, this.idx, false);
                this.idx++;

                yield return null;
            for (int i = 0; i < this.groundIdx.Count; i++) {
                    // Adds i to the seed so slots placed in the same millisecond draw differently.
                    UnityEngine.Random.InitState(DateTime.Now.Millisecond + i);
                int temp = this.groundIdx[i];

                    switch (temp) {
                        case 0:
                            // tempItemIdx counts ground slots only, matching how item was reduced.
                            if (tempItemIdx == item) {
                                this.GenerateNormalGround(i, true);
                            } else {
                                this.GenerateNormalGround(i, false);
                            }
                            tempItemIdx++;
                            break;
                        case 1:
                            if (tempItemIdx == item) {
                                // A special slot asks for a random special prefab (index 0), using
                                // the slot position as pivot.
                                this.GenerateSpecialGround(0, i, true);
                            } else {
                                this.GenerateSpecialGround(0, i, false);
                            }
                            tempItemIdx++;
                            break;
                        case 2:
                            this.GenerateSpace();
                            break;
                        case 3:
                            this.GenerateEnemy1(i);
                            break;
                        case 4:
                            this.GenerateEnemy2(i);
                            break;
                    }

                    this.idx++;
                    // Pieces appear one per 0.1 seconds, so idx advances gradually while the batch
                    // runs.
                    yield return new WaitForSeconds(0.1f);
                }
            } else {
                // The fixed order ignores the slot list: it places plain ground, then specials 1,
                // 2, 3 and, when groundImageCount is 4, special 4, with no pause between them.
                // item picks which piece gets the item roll. With three images, item stays in
                // 0..3, so the item == 4 branch is reached only with four.
                if (item == 0) {
                    this.GenerateNormalGround(0, true);
                    this.idx++;
                    this.GenerateSpecialGround(1, 0, false);
                    this.idx += 1;
                    this.GenerateSpecialGround(2, 0, false);
                    this.idx += 1;
                    this.GenerateSpecialGround(3, 0, false);
                    this.idx += 1;
                    if (this.groundImageCount == 4) {
                        this.GenerateSpecialGround(4, 0, false);
                        this.idx += 1;
                    }
                } else if (item == 1) {
                    this.GenerateNormalGround(0, false);
                    this.idx++;
                    this.GenerateSpecialGround(1, 0, true);
                    this.idx += 1;
                    this.GenerateSpecialGround(2, 0, false);
                    this.idx += 1;
                    this.GenerateSpecialGround(3, 0, false);
                    this.idx += 1;
                    if (this.groundImageCount == 4) {
                        this.GenerateSpecialGround(4, 0, false);
                        this.idx += 1;
                    }
                } else if (item == 2) {
                    this.GenerateNormalGround(0, false);
                    this.idx++;
                    this.GenerateSpecialGround(1, 0, false);
                    this.idx++;
                    this.GenerateSpecialGround(2, 0, true);
                    this.idx += 1;
                    this.GenerateSpecialGround(3, 0, false);
                    this.idx += 1;
                    if (this.groundImageCount == 4) {
                        this.GenerateSpecialGround(4, 0, false);
                        this.idx += 1;
                    }
                } else if (item == 3) {
                    this.GenerateNormalGround(0, false);
                    this.idx++;
                    this.GenerateSpecialGround(1, 0, false);
                    this.idx++;
                    this.GenerateSpecialGround(2, 0, false);
                    this.idx++;
                    this.GenerateSpecialGround(3, 0, true);
                    this.idx += 1;
                    if (this.groundImageCount == 4) {
                        this.GenerateSpecialGround(4, 0, false);
                        this.idx += 1;
                    }
                } else if (item == 4) {
                    this.GenerateNormalGround(0, false);
                    this.idx++;
                    this.GenerateSpecialGround(1, 0, false);
                    this.idx++;
                    this.GenerateSpecialGround(2, 0, false);
                    this.idx++;
                    this.GenerateSpecialGround(3, 0, false);
                    this.idx++;
                    if (this.groundImageCount == 4) {
                        this.GenerateSpecialGround(4, 0, true);
                        this.idx += 1;
                    }
                }
            }
    }

    /// <summary>
    /// Does the same work as GenerateCoroutine within a single call. It destroys, lays out and
    /// places everything without yielding, and does not reseed per slot.
    /// </summary>
    private void Generate(int common, int special, int space, int enemy1, int enemy2, int itemIdx) {
        while (this.GroundPrefabsList.Count > 20) {
            GameObject temp = this.GroundPrefabsList[0];

            this.GroundPrefabsList.RemoveAt(0);
            Destroy(temp);
        }

        UnityEngine.Random.InitState(DateTime.Now.Millisecond);
        int item = UnityEngine.Random.Range(100, 1000);
        this.groundIdx = new List<int>();

        // 생성할 Ground종류를 배치
        
                // common, special
                for (int i = 0; i < common; i++) {
                    this.groundIdx.Add(0);
                }
                for (int i = 0; i < special; i++) {
                    this.groundIdx.Add(1);
                }

                // space
                for (int i = 0; i < space; i++) {
                    this.groundIdx.Add(2);
                }

                // enemy1, enemy2
                for (int i = 0; i < enemy1; i++) {
                    this.groundIdx.Add(3);
                }
                for (int i = 0; i < enemy2; i++) {
                    this.groundIdx.Add(4);
                }

                // Same reduction as in GenerateCoroutine: item becomes an index among the ground
                // slots.
                item %= (common + special);

                int tempIdx = this.idx / 7;
                if (tempIdx >= INORDER) {
                    // 순서 랜덤으로 섞기
                    this.GroundIdxShuffle();

                    int tempItemIdx = 0;

                    // Opener piece, as in the coroutine, so the batch advances idx by the slot
                    // count plus one.
                    this.GenerateSpecialGround(0, this.idx, false);
                    this.idx++;

                    for (int i = 0; i < this.groundIdx.Count; i++) {
                        switch (this.groundIdx[i]) {
                            case 0:
                                if (tempItemIdx == item) {
                                    this.GenerateNormalGround(i, true);
                                } else {
                                    this.GenerateNormalGround(i, false);
                                }
                                tempItemIdx++;
                                break;
                            case 1:
                                if (tempItemIdx == item) {
                                    this.GenerateSpecialGround(0, i, true);
                                } else {
                                    this.GenerateSpecialGround(0, i, false);
                                }
                                tempItemIdx++;
                                break;
                            case 2:
                                this.GenerateSpace();
                                break;
                            case 3:
                                this.GenerateEnemy1(i);
                                break;
                            case 4:
                                this.GenerateEnemy2(i);
                                break;
                            default:
                                break;
                        }

                        this.idx++;
                    }
                } else {
                    if (item == 0) {
                        this.GenerateNormalGround(0, true);
                        this.idx++;

                        this.GenerateSpecialGround(1, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(2, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(3, 0, false);
                        this.idx++;

                        if (this.groundImageCount == 4) {
                            this.GenerateSpecialGround(4, 0, false);
                            this.idx++;
                        }
                    } else if (item == 1) {
                        this.GenerateNormalGround(0, false);
                        this.idx++;

                        this.GenerateSpecialGround(1, 0, true);
                        this.idx++;
                        this.GenerateSpecialGround(2, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(3, 0, false);
                        this.idx++;

                        if (this.groundImageCount == 4) {
                            this.GenerateSpecialGround(4, 0, false);
                            this.idx++;
                        }
                    } else if (item == 2) {
                        this.GenerateNormalGround(0, false);
                        this.idx++;

                        this.GenerateSpecialGround(1, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(2, 0, true);
                        this.idx++;
                        this.GenerateSpecialGround(3, 0, false);
                        this.idx++;

                        if (this.groundImageCount == 4) {
                            this.GenerateSpecialGround(4, 0, false);
                            this.idx++;
                        }
                    } else if (item == 3) {
                        this.GenerateNormalGround(0, false);
                        this.idx++;

                        this.GenerateSpecialGround(1, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(2, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(3, 0, true);
                        this.idx++;
                        if (this.groundImageCount == 4) {
                            this.GenerateSpecialGround(4, 0, false);
                            this.idx++;
                        }
                    } else if (item == 4) {
                        this.GenerateNormalGround(0, false);
                        this.idx++;

                        this.GenerateSpecialGround(1, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(2, 0, false);
                        this.idx++;
                        this.GenerateSpecialGround(3, 0, false);
                        this.idx++;
                        if (this.groundImageCount == 4) {
                            this.GenerateSpecialGround(4, 0, true);
                            this.idx++;
                        }
                    }
                }
    }

    /// <summary>
    /// ground 순서를 랜덤으로 섞는 함수
    /// </summary>
    private void GroundIdxShuffle() {
        // Fisher–Yates shuffle. It walks n down from the end, swapping the last unshuffled
        // position with a random index in [0, n); the extra % n leaves the value unchanged. It
        // uses its own System.Random, so the UnityEngine.Random seed is left alone.
        int n = this.groundIdx.Count;
        System.Random rnd = new System.Random();

        while (n > 1) {
            int k = (rnd.Next(0, n) % n);
            n--;
            int temp = this.groundIdx[k];

            this.groundIdx[k] = this.groundIdx[n];
            this.groundIdx[n] = temp;
        }
    }

    /// <summary>
    /// 일반 땅을 생성하는 함수
    /// </summary>
    private void GenerateNormalGround(int pivot, bool makeItem) {
        // The seed mixes pivot and idx. The new CGround reseeds again with its own groundIdx in
        // each setup call.
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + pivot + idx);
        // Level from the current idx; callers increment idx only after this returns.
        int tempIdx = this.idx / 7;

        GameObject temp = Instantiate(
            this.GroundPrefabs[0],
            this.pos,
            Quaternion.identity
            );

        CGround tempGround = temp.GetComponent<CGround>();

        this.GroundPrefabsList.Add(temp);
        // Must be set before SetPosition, SetMove and SetItem, because each of them mixes
        // groundIdx into its seed.
        tempGround.groundIdx = this.idx;

        // x advances here, while the height offset below moves this piece and carries over to the
        // next through pos.y.
        this.pos.x += this.distance;
            // 일반에서 움직임 추가
        if (tempIdx >= NORMAL_POS_2) {
            float temp2 = tempGround.SetPosition(1.1f, this.distance, pivot);

            this.pos.y += temp2;
        } else if (tempIdx >= NORMAL_POS_1) {
            float temp2 = tempGround.SetPosition(0.7f, this.distance, pivot);

            this.pos.y += temp2;
        }

        // Passes bounds of 1 or 1.5 for amplitude and 1 for speed; the piece draws the actual
        // values itself.
        if(tempIdx >= NORMAL_MOV_2) {
            tempGround.SetMove(1.5f, distance, 1f, pivot);
        } else if(tempIdx >= NORMAL_MOV_1) {
            tempGround.SetMove(1f, distance, 1f, pivot);
        }

        // The batch's item slot rolls the keyboard chance from KeyboardPercent; every other slot
        // tries for gold, seeded with idx.
        if (makeItem == true) {
            tempGround.SetItem(this.KeyboardPercent());
        } else {
            // 골드 넣기
            tempGround.SetItemGold(idx);
        }
    }


    /// <summary>
    /// 특수 땅을 생성하는 함수
    /// </summary>
    private void GenerateSpecialGround(int index, int pivot, bool makeItem) {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + pivot + idx);

        CGroundSpecial tempGround;
        int tempIdx = this.idx / 7;

        // Index 0 draws a random special prefab: the draw % groundImageCount + 1 gives 1..3 in
        // easy scenes and 1..4 otherwise. For example, 742 % 4 + 1 = 3.
        if (index == 0) {
            int temp3 = UnityEngine.Random.Range(0, 1000);
            temp3 = temp3 % this.groundImageCount + 1;
            GameObject temp2 = Instantiate(
            this.GroundPrefabs[temp3],
            this.pos,
            Quaternion.identity
            );
            tempGround = temp2.GetComponent<CGroundSpecial>();
            this.GroundPrefabsList.Add(temp2);
            tempGround.groundIdx = this.idx;

            this.pos.x += this.distance;
        } else {
            // Other indexes use that prefab directly; callers pass only 1 to 4 here.
            GameObject temp = Instantiate(
            this.GroundPrefabs[index],
            this.pos,
            Quaternion.identity
            );
            tempGround = temp.GetComponent<CGroundSpecial>();
            this.GroundPrefabsList.Add(temp);
            tempGround.groundIdx = this.idx;

            this.pos.x += this.distance;
        }


        // special에서 움직임 추가
        if (tempIdx >= SPECIAL_POS_2) {
            float temp = tempGround.SetPosition(1.1f, this.distance, pivot);

            this.pos.y += temp;
        } else if (tempIdx >= SPECIAL_POS_1) {
            float temp = tempGround.SetPosition(0.7f, this.distance, pivot);

            this.pos.y += temp;
        }

        if(tempIdx >= this.SPECIAL_MOV_2) {
            tempGround.SetMove(1.5f, this.distance, 1f, pivot);
        } else if(tempIdx >= this.SPECIAL_MOV_1) {
            tempGround.SetMove(1f, this.distance, 1f, pivot);
        }

        if (makeItem == true) {
            tempGround.SetItem(this.KeyboardPercent());
        } else {
            // 골드 넣기
            tempGround.SetItemGold(idx);
        }
    }

    /// <summary>
    /// Returns a chance out of 100 for the keyboard item, from CLetterPanel.letterLength and
    /// currOpenImageIdx. The chance is 100 when the open count equals the length and drops to 20,
    /// 10, 5, 2, 1 for each step below. It is 0 for open counts of 0 to 2, for counts above the
    /// length, and for lengths outside 4..8. For example, length 6 with 4 open gives 10.
    /// </summary>
    private int KeyboardPercent() {
        int len = CLetterPanel.letterLength;
        int currImage = CLetterPanel.currOpenImageIdx;

        int retValue = 0;

        switch (len) {
            case 4:
                switch (currImage) {
                    case 0:
                        retValue = 0;
                        break;
                    case 1:
                        retValue = 0;
                        break;
                    case 2:
                        retValue = 0;
                        break;
                    case 3:
                        retValue = 20;
                        break;
                    case 4:
                        retValue = 100;
                        break;
                    default:
                        break;
                }
                break;
            case 5:
                switch (currImage) {
                    case 0:
                        retValue = 0;
                        break;
                    case 1:
                        retValue = 0;
                        break;
                    case 2:
                        retValue = 0;
                        break;
                    case 3:
                        retValue = 10;
                        break;
                    case 4:
                        retValue = 20;
                        break;
                    case 5:
                        retValue = 100;
                        break;
                    default:
                        break;
                }
                break;
            case 6:
                switch (currImage) {
                    case 0:
                        retValue = 0;
                        break;
                    case 1:
                        retValue = 0;
                        break;
                    case 2:
                        retValue = 0;
                        break;
                    case 3:
                        retValue = 5;
                        break;
                    case 4:
                        retValue = 10;
                        break;
                    case 5:
                        retValue = 20;
                        break;
                    case 6:
                        retValue = 100;
                        break;
                    default:
                        break;
                }
                break;
            case 7:
                switch (currImage) {
                    case 0:
                        retValue = 0;
                        break;
                    case 1:
                        retValue = 0;
                        break;
                    case 2:
                        retValue = 0;
                        break;
                    case 3:
                        retValue = 2;
                        break;
                    case 4:
                        retValue = 5;
                        break;
                    case 5:
                        retValue = 10;
                        break;
                    case 6:
                        retValue = 20;
                        break;
                    case 7:
                        retValue = 100;
                        break;
                    default:
                        break;
                }
                break;
            case 8:
                switch (currImage) {
                    case 0:
                        retValue = 0;
                        break;
                    case 1:
                        retValue = 0;
                        break;
                    case 2:
                        retValue = 0;
                        break;
                    case 3:
                        retValue = 1;
                        break;
                    case 4:
                        retValue = 2;
                        break;
                    case 5:
                        retValue = 5;
                        break;
                    case 6:
                        retValue = 10;
                        break;
                    case 7:
                        retValue = 20;
                        break;
                    case 8:
                        retValue = 100;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }


        return retValue;

    }

    /// <summary>
    /// 비워진 땅을 생성하는 함수
    /// </summary>
    private void GenerateSpace() {
        // A gap only advances x; nothing is spawned or tracked, though the caller still advances
        // idx.
        this.pos.x += this.distance;
    }

    /// <summary>
    /// 왔다갔다하는 enemy 생성 함수
    /// </summary>
    private void GenerateEnemy1(int pivot) {
        CEnemy1 tempEnemy;

        // Enemies take a slot at the current height and are tracked, so trimming and PlayerChanged
        // reach them too.
        GameObject temp = Instantiate(
            this.GroundPrefabs[5],
            this.pos,
            Quaternion.identity
            );
        tempEnemy = temp.GetComponent<CEnemy1>();

        this.GroundPrefabsList.Add(temp);
        this.pos.x += this.distance;

        int tempIdx = this.idx / 7;
        // The movement bound is 7.5 from level 8 and 5 from level 4; below level 4 SetMove is not
        // called.
        if (tempIdx >= this.ENEMY_MOV_2) {
            tempEnemy.SetMove(1.5f * this.ENEMY_RANGE_CONS, distance, 1f, pivot);
        } else if (tempIdx >= this.ENEMY_MOV_1) {
            tempEnemy.SetMove(1f * this.ENEMY_RANGE_CONS, distance, 1f, pivot);
        }
    }

    /// <summary>
    /// 사인 그래프로 움직이는 enemy 생성 함수 
    /// </summary>
    private void GenerateEnemy2(int pivot) {
        CEnemy2 tempEnemy;

        GameObject temp = Instantiate(
            this.GroundPrefabs[6],
            this.pos,
            Quaternion.identity
            );
        tempEnemy = temp.GetComponent<CEnemy2>();

        this.GroundPrefabsList.Add(temp);
        this.pos.x += this.distance;

        int tempIdx = this.idx / 7;
        // Same level thresholds and range scaling as GenerateEnemy1, applied to the sine-moving
        // enemy.
        if (tempIdx >= this.ENEMY_MOV_2) {
            tempEnemy.SetMove(1.5f * this.ENEMY_RANGE_CONS, distance, 1f, pivot);
        } else if (tempIdx >= this.ENEMY_MOV_1) {
            tempEnemy.SetMove(1f * this.ENEMY_RANGE_CONS, distance, 1f, pivot);
        }
    }

    /// <summary>
    /// Forwards ChangeState to every tracked piece. Destroyed entries compare equal to null under
    /// Unity object equality and are skipped. DontRequireReceiver lets pieces without a ChangeState
    /// method pass without an error.
    /// </summary>
    public void PlayerChanged() {
        foreach(GameObject temp in this.GroundPrefabsList) {
            if (temp == null) {
                continue;
            }

            temp.SendMessage("ChangeState", SendMessageOptions.DontRequireReceiver);
        }
    }
}
