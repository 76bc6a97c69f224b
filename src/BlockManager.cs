/*
 * Spawns level blocks from the prefab list m_Block_Set in round-robin order, and places each new
 * block at the x that the last queued block's getBlockLength returns, so the blocks follow one
 * another. Spawned blocks are kept in m_Block_Queue. A coroutine started in Start runs once a
 * second: it drops blocks that are far behind the Player singleton, then tops the queue back up.
 * Reset_SO empties the queue and rebuilds it from the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockManager : MonoBehaviour
{
    public List<MyBlock> m_Block_Set;
    public static BlockManager Instance;

    /// <summary>
    /// Next position in m_Block_Set to spawn; CreateNextBlock wraps it to 0 once it reaches the
    /// list's count.
    /// </summary>
    int Index;
    public int Max_Count = 10;
    List<MyBlock> m_Block_Queue = new List<MyBlock>();

    bool isDestroyObject = true;


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CreateNextBlock();
        StartCoroutine(UpdateInLoop());
    }

    IEnumerator UpdateInLoop()
    {
        while (true)
        {
            // With Max_Count 10 the queue is filled to 10, so removal runs every tick. One removed
            // block leaves 9, which is not below 9, so refilling only starts once two or more
            // blocks have gone.
            if (m_Block_Queue.Count >= Max_Count - 1)
            {
                DestroyPreviousBlock();
            }

            if (m_Block_Queue.Count < Max_Count - 1)
            {
                CreateNextBlock();
            }

            yield return new WaitForSeconds(1);
        }
    }

    public void Reset_SO()
    {
        for (int count = 0; count < m_Block_Queue.Count; count++)
        {
            if (isDestroyObject)
            {
                Destroy(m_Block_Queue[count].gameObject);
            }
            else
            {
                m_Block_Queue[count].gameObject.SetActive(false);
            }            
        }

        m_Block_Queue.Clear();
        CreateNextBlock();
    }

    void DestroyPreviousBlock()
    {
        var keptBlockCount = 0;
        for (int count = 0; count < m_Block_Queue.Count; count++)
        {
			if (m_Block_Queue[count].getBlockLength() < (Player.Instance.transform.position.x - 25)){
                MyBlock m_Block_Instance = m_Block_Queue[count];
                m_Block_Queue.RemoveAt(count);
                // Steps back so the entry shifted into this slot is still checked.
                count--;

                if (isDestroyObject)
                {
                    Destroy(m_Block_Instance.gameObject);
                }
                else
                {
                    m_Block_Instance.isActive = false;
                }
            }
            else
            {
                keptBlockCount += 1;
            }

            // Scanning stops after five kept blocks, so later entries are not checked this tick.
            if (keptBlockCount >= 5)
            {
                break;
            }
        }	
    }
    
    void CreateNextBlock()
    {	
        for(int count=0; count<Max_Count; count++)
        {
            if (m_Block_Queue.Count >= Max_Count)
            {
                break;
            }

            if (Index >= m_Block_Set.Count)
            {     
                   Index = 0;
            }

            Vector3 pos = new Vector3(0, 0, 0);

            // The first block of an empty queue goes at the origin.
            if (m_Block_Queue.Count >= 1)
            {
				pos.x = pos.x + m_Block_Queue[m_Block_Queue.Count-1].getBlockLength ();
            }

            MyBlock m_Block_Instance = Instantiate(m_Block_Set[Index++], pos, Quaternion.identity);
            m_Block_Instance.gameObject.SetActive(true);
            m_Block_Queue.Add(m_Block_Instance);            
        }        
    }    
}
