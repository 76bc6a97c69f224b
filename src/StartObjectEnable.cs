/*
 * On start, activates every object in ObjectList and shows exactly one object from StartSetList,
 * chosen at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartObjectEnable : MonoBehaviour {

    public GameObject[] ObjectList;
    public GameObject[] StartSetList;

	// Use this for initialization
	void Start () {
        if (ObjectList != null)
        {
            for (int i = 0; i < ObjectList.Length; i++)
            {
                ObjectList[i].SetActive(true);
            }
        }

        for (int i = 0; i < StartSetList.Length; i++)
        {
            StartSetList[i].SetActive(false);
        }

        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be chosen.
        int rand = Random.Range(0, StartSetList.Length);
        StartSetList[rand].SetActive(true);
    }
}
