/*
 * Builds an endless run from prefab segments laid end to end along x. Segments are instantiated
 * inactive into m_Object_Queue, and a coroutine running once a second moves up to
 * Max_Display_Count of them into m_Display_Queue and activates them. The same coroutine destroys
 * segments the player has left behind and refills the queue. Prefabs come from a Resources folder
 * split into numbered groups, or from an inspector test list. A per-segment played flag is stored
 * in PlayerPrefs. Static death indices let the next run start from the segment where the player
 * died.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    public static ObjectManager Instance;

    [HideInInspector]
    public bool LoadAllPrefabs_FromFolder;

    private string Resource_Path = "Prefabs/Objects";
    private bool isDestroyObject = true;
    /// <summary>
    /// The number of inactive segments the queue is filled up to on each refill.
    /// </summary>
    public int Max_Pool_Count = 20;
    /// <summary>
    /// The largest number of segments shown at once.
    /// </summary>
    public int Max_Display_Count = 3;

    public List<MyObject> m_Object_Test_Set = new List<MyObject>();
    public List<GroupSet> m_Group_Set = new List<GroupSet>();

    private List<MyObject> m_Object_Queue = new List<MyObject>();       //To Display Object
    private List<MyObject> m_Display_Queue = new List<MyObject>();      //To Checking Display - Need to destroy

    /// <summary>
    /// Prefix of the PlayerPrefs key for played flags, completed as
    /// Key_Index_&lt;group&gt;_&lt;index&gt;.
    /// </summary>
    private string Key_Index = "Key_Index_";

    private int passedIndex = 0;
    private int colorChangedIndex = 0;

    /// <summary>
    /// The number of groups prefabs are split into. Group 0 is only used when a run starts with
    /// Object_Index at 0.
    /// </summary>
    private int Max_Object_Group = 13;
    /// <summary>
    /// Replaced at load by the prefab count divided by Max_Object_Group.
    /// </summary>
    private int Each_Object_Group = 8;

    /// <summary>
    /// The next group to queue. It is static, so it keeps running across scene reloads until
    /// Reset_SO sets it back to 0.
    /// </summary>
    private static int Object_Index = 0;
    /// <summary>
    /// DeathIndex and DeathGroupIndex are -1 when no replay is pending. SaveTheDeathIndex sets
    /// them, and CreateNextSetOfObject uses them once and clears them.
    /// </summary>
    private static int DeathIndex = -1;
    private static int DeathGroupIndex = -1;
    private float startXPos = 12f;

    /// <summary>
    /// Read by Swipe_Tutorials to decide whether to show the hints, and set true again by Reset_SO.
    /// </summary>
    public static bool Show_Tutorials = true;

    private int TestIndex = 0;

    [System.Serializable]
    public class GroupSet
    {
        //To store similar type of object in an array
        public List<MyObject> Object_Set = new List<MyObject>();
    }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // An empty test list selects the folder mode. Any entries in it switch to cycling through
        // those prefabs instead.
        if (m_Object_Test_Set.Count == 0)
        {
            LoadAllPrefabs_FromFolder = true;
        }
        else
        {
            LoadAllPrefabs_FromFolder = false;
        }


        if (LoadAllPrefabs_FromFolder)
        {
            //Add From Folder.
            m_Object_Test_Set.Clear();
            LoadAllPrefabs_IntoList();
        }


        // The queue is filled once before the coroutine starts, so its first pass already has
        // segments to display.
        CreateNextSetOfObject();
        StartCoroutine(UpdateInLoop());
    }

    IEnumerator UpdateInLoop()
    {
        while (true)
        {
            // The order matters: segments left behind are removed first, which frees display
            // slots. Those slots are then filled, and the queue is refilled last, once it holds no
            // more than Max_Display_Count segments.
            if (m_Display_Queue.Count >= Max_Display_Count)
            {
                DestroyPreviousBlock();
            }

            if (m_Display_Queue.Count < Max_Display_Count)
            {
                DisplayNextBlock();
            }

            if (m_Object_Queue.Count <= (Max_Display_Count))
            {
                CreateNextSetOfObject();
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Moves segments from the front of the queue into the display list and activates them until
    /// the display list is full.
    /// </summary>
    private void DisplayNextBlock()
    {
        for (int i = 0; i < m_Object_Queue.Count && i < Max_Display_Count; i++)
        {
            if (m_Display_Queue.Count >= (Max_Display_Count))
            {
                break;
            }

            MyObject controlData = m_Object_Queue[i];
            // After RemoveAt the next segment moves into slot i, and i-- keeps the loop reading
            // slot 0 each time.
            m_Object_Queue.RemoveAt(i);
            i--;
            m_Display_Queue.Add(controlData);
            controlData.gameObject.SetActive(true);
        }
    }

    private void LoadAllPrefabs_IntoList()
    {
        // With fewer prefabs than Max_Object_Group, this only warns and returns, which leaves
        // m_Group_Set empty.
        Object[] myPrefabs = Resources.LoadAll(Resource_Path);

        if (myPrefabs.Length < Max_Object_Group)
        {
            Debug.LogWarning("Prefabs are Less than Max_Object_Group : " + Max_Object_Group);
            return;
        }

        // Example: 30 prefabs split into 13 groups gives 2 prefabs per group.
        Each_Object_Group = myPrefabs.Length / Max_Object_Group;

        //Add Group Set
        for (int k = 0; k < Max_Object_Group; k++)
        {
            m_Group_Set.Add(new GroupSet());
        }

        int myIndex = 0;
        // Continuing the example, prefabs 0 and 1 go to group 0 and prefabs 24 and 25 go to group
        // 12. Prefabs 26 to 29 are clamped into group 12 as well, so that group ends up with six
        // entries.
        for (int i = 0; i < myPrefabs.Length; i++)
        {
            // Prefabs left over by the division join the last group.
            int groupIndex = Mathf.Min(i / Each_Object_Group, Max_Object_Group - 1);

            MyObject myObject = (myPrefabs[i] as GameObject).GetComponent<MyObject>();
            myObject.MyIndex = myIndex;
            myObject.GroupIndex = groupIndex;

            //load played state from File.
            myObject.IsPlayed = PlayerPrefs.GetInt(Key_Index + groupIndex + "_" + myIndex, 0);

            getObjectSet(groupIndex).Add(myObject);

            myIndex++;
            // The in-group index restarts at each group boundary except in the last group. This
            // keeps MyIndex equal to the object's position in its group's list, which
            // AddNewPrefabToQueue depends on when it indexes a group directly.
            if (myIndex >= Each_Object_Group && groupIndex < Max_Object_Group - 1)
            {
                myIndex = 0;
            }
        }
    }

    /// <summary>
    /// To get similar type of object. 
    /// </summary>
    /// <returns>Object Group Set</returns>
    /// <param name="groupIndex">Group index.</param>
    private List<MyObject> getObjectSet(int groupIndex)
    {
        return m_Group_Set[groupIndex].Object_Set;
    }



    /// <summary>
    /// Records the segment to replay after a restart: the front of the displayed segments, or the
    /// next one if the player is already past the front's end.
    /// </summary>
    public void SaveTheDeathIndex()
    {
        // The values go into statics, so they survive the scene reload that follows a death.
        if (m_Display_Queue.Count > 0)
        {
            DeathIndex = m_Display_Queue[0].GetComponent<MyObject>().MyIndex;
            DeathGroupIndex = m_Display_Queue[0].GetComponent<MyObject>().GroupIndex;

            // Compares the front segment's right edge with the player's current x position.
            if (m_Display_Queue[0].GetComponent<MyObject>().getObjectLength() < Player.Instance.transform.position.x
                 && m_Display_Queue.Count > 1)
            {
                DeathIndex = m_Display_Queue[1].GetComponent<MyObject>().MyIndex;
                DeathGroupIndex = m_Display_Queue[1].GetComponent<MyObject>().GroupIndex;
            }
        }
        else
        {
            Debug.Log("DeathIndex = -1");
            DeathIndex = -1;
            DeathGroupIndex = -1;
        }
    }

    /// <summary>
    /// Clears the not-yet-displayed queue and the static run state, so the next build starts at
    /// group 0 with no replay segment.
    /// </summary>
    public void Reset_SO()
    {
        for (int i = 0; i < m_Object_Queue.Count; i++)
        {
            if (isDestroyObject)
            {
                Destroy(m_Object_Queue[i].gameObject);
            }
            else
            {
                m_Object_Queue[i].gameObject.SetActive(false);
            }
        }

        // Object_Index is set back to 0 here, which is the only way group 0 gets queued again.
        m_Object_Queue.Clear();
        Object_Index = 0;
        DeathIndex = -1;
        DeathGroupIndex = -1;

        Show_Tutorials = true;
    }

    /// <summary>
    /// Removes displayed segments whose right edge lies more than 10 units behind the player. For
    /// example, with the player at x=100, a segment ending at 85 is removed because 85 &lt; 90.
    /// </summary>
    private void DestroyPreviousBlock()
    {
        int keptSegmentCount = 0;
        // Removing an item steps j back, so the segment that moves into slot j is checked next.
        // The scan stops once 5 segments have been kept.
        for (int j = 0; j < m_Display_Queue.Count; j++)
        {
            //Find Position and Destroy Block
            if (m_Display_Queue[j].getObjectLength() < (Player.Instance.transform.position.x - 10))
            {
                MyObject controlData = m_Display_Queue[j];
                m_Display_Queue.RemoveAt(j);
                j--;
                if (isDestroyObject)
                {
                    Destroy(controlData.gameObject);
                }
            }
            else
            {
                keptSegmentCount++;
            }

            if (keptSegmentCount >= 5)
            {
                break;
            }

        }
    }


    /// <summary>
    /// For example, 4 segments passed with DeathGroupIndex 2 gives (4 + 2) * 10 = 60.
    /// </summary>
    public int getBonusScore()
    {
        if (passedIndex == 0)
        {
            return DeathGroupIndex * 10; ;
        }
        else
        {
            return (passedIndex + DeathGroupIndex) * 10;
        }
    }

    /// <summary>
    /// Called when the player passes a segment's end trigger. Only this call writes a played flag
    /// of 1 to PlayerPrefs.
    /// </summary>
    public void RemovePlayerPassedIndex(int groupIndex, int myIndex)
    {
        PlayerPrefs.SetInt(Key_Index + groupIndex + "_" + myIndex, 1);
        passedIndex++;
        // The background colour changes on every third pass, at 3, 6, 9 and so on.
        // colorChangedIndex records the count that last caused a change.
        if (passedIndex % 3 == 0 && colorChangedIndex != passedIndex)
        {
            colorChangedIndex = passedIndex;
            ColorManager.Instance.ChangeBackgroundColor();
        }

    }

    /// <summary>
    /// Fills the queue up to Max_Pool_Count segments, taking one segment from each group in turn.
    /// </summary>
    private void CreateNextSetOfObject()
    {
        if (LoadAllPrefabs_FromFolder)
        {
            for (int i = 0; i < Max_Pool_Count && m_Object_Queue.Count < Max_Pool_Count; i++)
            {
                // A pending death replay is used only as the first segment of an empty queue. For
                // example, DeathGroupIndex 5 queues that exact segment, and groups 6 to 12 follow,
                // then 1, 2 and so on.
                if (DeathIndex >= 0 && m_Object_Queue.Count == 0)
                {
                    //first Time.
                    AddNewPrefabToQueue(DeathGroupIndex, DeathIndex);  //Add Player Death
                    Object_Index = DeathGroupIndex + 1;
                    DeathIndex = -1;
                    DeathGroupIndex = -1;
                }
                else
                {
                    // The wrap goes to 1, so group 0 is skipped after the first cycle.
                    if (Object_Index >= Max_Object_Group)
                    {
                        Object_Index = 1;  //Start with next Object.
                    }
                    AddNewPrefabToQueue(Object_Index, -1);
                    Object_Index++;
                }
            }
        }
        else
        {
            CreateNextObject_ForTest();
        }
    }

    /// <summary>
    /// Get Random empty object
    /// </summary>
    /// <returns>The free object.</returns>
    /// <param name="groupIndex">Group index.</param>
    private MyObject getFreeObject(int groupIndex)
    {
        // Picks a segment not yet played from the group, and throws if the group is empty.
        List<MyObject> mGroupObjectSet = getObjectSet(groupIndex);
        MyObject mObject = null;
        // Three random draws come first, then a scan in order for the first unplayed segment.
        for (int i = 0; i < 3; i++)
        {
            int rand = Random.Range(0, mGroupObjectSet.Count);
            if (mGroupObjectSet[rand].IsPlayed == 0)
            {
                mObject = mGroupObjectSet[rand];
                break;
            }
        }
        if (mObject == null)
        {
            for (int i = 0; i < mGroupObjectSet.Count; i++)
            {
                if (mGroupObjectSet[i].IsPlayed == 0)
                {
                    mObject = mGroupObjectSet[i];
                    break;
                }
            }
        }

        // When every segment in the group is played, all of their flags are cleared in PlayerPrefs
        // and in memory, and the first segment is used.
        if (mObject == null)
        {
            for (int i = 0; i < mGroupObjectSet.Count; i++)
            {
                PlayerPrefs.SetInt(Key_Index + mGroupObjectSet[i].GroupIndex + "_" + mGroupObjectSet[i].MyIndex, 0);
                mGroupObjectSet[i].IsPlayed = 0;
            }
            mObject = mGroupObjectSet[0];
        }

        // This marks the segment only in memory. The stored flag changes when the player passes
        // it.
        mObject.IsPlayed = 1;
        return mObject;
    }

    /// <summary>
    /// Instantiates one segment from the group, inactive, placed right after the last queued
    /// segment.
    /// </summary>
    private void AddNewPrefabToQueue(int groupIndex, int objectIndex)
    {
        Vector3 startPos = new Vector3(0, 0, 0);
        // The new segment starts at the right edge of the last queued one. For example, a segment
        // at x=12 with length 50 puts the next one at 62. An empty queue starts at startXPos.
        if (m_Object_Queue.Count >= 1)
        {
            startPos.x = startPos.x + m_Object_Queue[m_Object_Queue.Count - 1].getObjectLength();
        }
        else
        {
            startPos.x = startPos.x + startXPos;
        }
        List<MyObject> mGroupObjectSet = getObjectSet(groupIndex);

        MyObject mObject = null;
        // A non-negative objectIndex takes that exact segment, which is how a death replay is
        // rebuilt. A negative one picks a free segment at random.
        if (objectIndex >= 0)
        {
            mObject = mGroupObjectSet[objectIndex];
        }
        else
        {
            mObject = getFreeObject(groupIndex);
        }

        // The segment stays inactive until DisplayNextBlock activates it.
        MyObject myObject = Instantiate(mObject, startPos, Quaternion.identity);
        myObject.gameObject.SetActive(false);
        m_Object_Queue.Add(myObject);
    }

    /// <summary>
    /// For Testing
    /// </summary>
    /// <param name="index">Index.</param>
    private void AddNewPrefabToQueue_Test(int index)
    {
        // An index outside the test list adds nothing.
        if (index >= m_Object_Test_Set.Count || index < 0)
        {
            Debug.Log("Retrun index : " + index);
            return;
        }

        Vector3 startPos = new Vector3(0, 0, 0);
        if (m_Object_Queue.Count >= 1)
        {
            startPos.x = startPos.x + m_Object_Queue[m_Object_Queue.Count - 1].getObjectLength();
        }
        else
        {
            startPos.x = startPos.x + startXPos;
        }

        // Unlike the folder path, test segments are created active.
        MyObject myObject = Instantiate(m_Object_Test_Set[index], startPos, Quaternion.identity);
        myObject.gameObject.SetActive(true);
        m_Object_Queue.Add(myObject);
    }

    /// <summary>
    /// Cycles through the test list in order and wraps to the start, filling the queue up to
    /// Max_Pool_Count.
    /// </summary>
    private void CreateNextObject_ForTest()
    {
        for (int i = 0; i < Max_Pool_Count && m_Object_Queue.Count < Max_Pool_Count; i++)
        {
            if (TestIndex >= m_Object_Test_Set.Count || TestIndex < 0)
            {
                TestIndex = 0;
            }

            AddNewPrefabToQueue_Test(TestIndex);

            TestIndex++;
        }
    }
}
