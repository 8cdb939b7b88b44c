/*
 * Keeps the herd's fur percentage, sanity, feeding and shaving visuals. SenityAdd changes sanity
 * and switches the happy and depressed buffs. UpdateMySheeps grows fur, and when the day counter
 * is at 0 or 100 it settles hay use, losses and breeding through CollectableInfo and Buffs.
 * ShaveSome starts a timer; when it expires, Update shaves the sheep past the furPercent share,
 * darkens the hungry ones and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FurGrowCycle : MonoBehaviour {

    public int hungrySheepsCount;
    public float furPercent;

    MonstersHolder monsterHolder;
    float shaveTimer;
    public float shaveTimerDuration;
    public CollectableSpowner sheepsSpowner;
    public List<GameObject> startSheeps;
    CollectableInfo collectableInfo;
    public float sheepsSenity;

    // Use this for initialization
    void Start () {
        startSheeps = new List<GameObject>();
        monsterHolder = GetComponent<MonstersHolder>();
        collectableInfo = GetComponent<CollectableInfo>();
    }

    public void SenityAdd(float value) {
        sheepsSenity += value;
        // Thresholds: above 90 gives happy and removes depressed, with sanity capped at 100. Below
        // 80 removes happy, below 30 adds depressed and above 40 removes it. Between 30 and 40 the
        // depressed buff keeps its current state, and between 80 and 90 nothing changes.
        if (sheepsSenity > 90) {
            GetComponent<Buffs>().AddBuff(Buffs.Name.sheepsHappy);
            GetComponent<Buffs>().DeBuff(Buffs.Name.sheepsDeppresed);
            if (sheepsSenity > 100) {
                sheepsSenity = 100;
            }
        } else if (sheepsSenity < 80) {
            GetComponent<Buffs>().DeBuff(Buffs.Name.sheepsHappy);
            if (sheepsSenity < 30) {
                GetComponent<Buffs>().AddBuff(Buffs.Name.sheepsDeppresed);
            } else if (sheepsSenity > 40) {
                GetComponent<Buffs>().DeBuff(Buffs.Name.sheepsDeppresed);
            }
        }
    }

    public void CheckForDeadSheeps() {
    }

    public void LowerFurPercent() {
        // Integer division: with 3 sheep this subtracts 33, and startSheeps must not be empty.
        furPercent -= 100 / startSheeps.Count;
    }

    public void UpdateMySheeps() {
        if (furPercent < 100) {
            furPercent += 5;
        }
        // Feeding is settled only when the day counter is exactly 0 or 100.
        if (GetComponent<DayTimeCounter>().counter == 100 || GetComponent<DayTimeCounter>().counter == 0) {
            int sheepCount = GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.sheep);
            int hayCount = GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.hay);
            // Hay strictly above the sheep count, with no depression, clears hunger and uses one
            // hay per sheep.
            if (hayCount > sheepCount && !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sheepsDeppresed)) {
                GetComponent<Buffs>().DeBuff(Buffs.Name.sheepsHunger);
                GetComponent<CollectableInfo>().Add(CollectableInfo.Name.hay, -sheepCount);
                hungrySheepsCount = 0;
            } else {
                GetComponent<Buffs>().AddBuff(Buffs.Name.sheepsHunger);
                if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sheepsDeppresed)) {
                    // Depressed herds lose between 1 and hungrySheepsCount sheep, and they lose
                    // exactly 1 when that count is 0.
                    GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, -Random.Range(1, hungrySheepsCount+1));
                    sheepCount = GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.sheep);
                }
                // Hungry sheep beyond the available hay are removed; for example, 5 hungry with 2
                // hay removes 3.
                if (hungrySheepsCount > hayCount) {
                    GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, -(hungrySheepsCount - hayCount));
                    sheepCount = GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.sheep);
                }
                hungrySheepsCount = (sheepCount - hayCount);
                if (hungrySheepsCount < 0) {
                    hungrySheepsCount = 0;
                }
                int hungierPeoples = 0;
                if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sheepsDeppresed)) {
                    // When depressed, each fed sheep has a 50% chance to go hungry as well, which
                    // cuts the hay used below.
                    for (int i = hungrySheepsCount; i < sheepCount; i++) {
                        if (Random.Range(0, 2) < 1) {
                            hungrySheepsCount++;
                            hungierPeoples++;
                        }
                    }
                }
                GetComponent<CollectableInfo>().Add(CollectableInfo.Name.hay, -(sheepCount-hungrySheepsCount));
            }
            if (!GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sheepsDeppresed)) {
                // Without depression the herd grows by half its count, rounded down, so 7 sheep
                // add 3.
                GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, sheepCount / 2);
            }
        }
    }

    public void ShaveSome() {
        shaveTimer = Time.time + shaveTimerDuration;
        // Turning the component back on lets Update run the shave once after shaveTimerDuration.
        enabled = true;
    }

    // Update is called once per frame
    void Update () {
		if (shaveTimer < Time.time) {
            startSheeps.Clear();
            for (int i = 0; i < monsterHolder.monsters.Count; i++) {
                if (monsterHolder.monsters[i].tag == "sheep") {
                    startSheeps.Add(monsterHolder.monsters[i]);
                }
            }
            // The first floor(furPercent × count / 100) sheep keep their fur and the rest are
            // shaved; at 60% of 10 sheep, indices 6 to 9 are shaved.
            for (int i = (int)(furPercent * startSheeps.Count / 100); i < startSheeps.Count; i++) {
                startSheeps[i].transform.GetChild(1).GetComponent<Shaving>().Shave();
            }
            enabled = false;

            for (int i = (int)(furPercent * sheepsSpowner.objects.Count / 100); i < sheepsSpowner.objects.Count ; i++) {
                sheepsSpowner.objects[i].transform.GetChild(1).GetComponent<Shaving>().Shave();
            }

            // The first hungrySheepsCount spawned sheep are darkened, so the spawner needs at
            // least that many objects.
            for (int i = 0; i < hungrySheepsCount; i++) {
                sheepsSpowner.objects[i].transform.GetChild(1).GetComponent<DepthColoring>().baseColor = new Color(0.25f, 0.25f, 0.25f, 0);
            }

        }
	}
}
