/*
 * Queues item pickup popups and shows at most one per frame, each as a plus or minus sign beside
 * the item's icon above a target. Three parallel lists form the queue, filled by the Play
 * overloads, which use the player as the default target. names and prefs form a lookup from item
 * name to icon prefab. Update consumes the head entry and waits nextShowDuration only when the
 * next entry has the same target.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetItemIconAnim : MonoBehaviour {

    GameObject player;
    public List<CollectableInfo.Name> names;
    public List<GameObject> prefs;
    public GameObject plusIcon;
    public GameObject minusIcon;
    public List<CollectableInfo.Name> queueName;
    public List<bool> queueValue;
    public List <GameObject> queueTarget;
    float nextShowTimer;
    public float nextShowDuration;

    // Use this for initialization
    void Start () {
        player = GameObject.Find("player");
        queueName = new List<CollectableInfo.Name>();
        queueValue = new List<bool>();
        queueTarget = new List<GameObject>();
    }

    public void Play(CollectableInfo.Name name, bool plus) {
        queueName.Add(name);
        queueValue.Add(plus);
        queueTarget.Add(player);
    }

    public void Play(CollectableInfo.Name name, bool plus, GameObject target) {
        queueName.Add(name);
        queueValue.Add(plus);
        queueTarget.Add(target);
    }

    // Update is called once per frame
    void Update () {
		if (queueName.Count > 0 && nextShowTimer < Time.time) {
            int num = 0;
            for (int i = 0; i < names.Count; i++) {
                // A destroyed target, or a name not found in names, spawns nothing, but the entry
                // is still removed below.
                if (names[i] == queueName[num] && queueTarget[num]) {
                    GameObject.Instantiate((queueValue[num]) ? plusIcon:minusIcon, queueTarget[num].transform.position + new Vector3(-0.25f, 1.5f, 0), Quaternion.identity);
                    GameObject.Instantiate(prefs[i], queueTarget[num].transform.position + new Vector3(0.25f, 1.5f, 0), Quaternion.identity);
                    break;
                }
            }
            // For two queued entries on the player, the second waits nextShowDuration. Entries on
            // different targets show on consecutive frames.
            if(queueTarget.Count > 1 && queueTarget[num] == queueTarget[num+1]) {
                nextShowTimer = Time.time + nextShowDuration;
            }
            queueName.RemoveAt(num);
            queueValue.RemoveAt(num);
            queueTarget.RemoveAt(num);
            
        }
	}
}
