using UnityEngine;

public class MyObject : MonoBehaviour
{

    [HideInInspector]
    public int MyIndex = -1;   //To refer the Original Object(ObjectManager - m_Group_Set)
    [HideInInspector]
    public int GroupIndex = -1;   //To refer the Original Object(ObjectManager - m_Group_Set)
    [HideInInspector]
    public int IsPlayed;

    private bool TriggerSent;

    public float length = 50f;  //Need to set for each BOX

    private void Start()
    {
        // The trigger sits at the far end of the segment (offset x = length), so it fires when the
        // player reaches that end.
        BoxCollider2D myCollider = gameObject.AddComponent<BoxCollider2D>();
        myCollider.isTrigger = true;
        myCollider.size = new Vector2(1, 20);       //x-plane-width ; y-plane-height
        myCollider.offset = new Vector2(length, 10);  //x=length ; y=distance from ground
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Reports only once per instance, so the pass count and the saved played flag are not
        // bumped twice.
        if (TriggerSent)
        {
            return;
        }

        if (collider.tag == "Player")
        {
            ObjectManager.Instance.RemovePlayerPassedIndex(GroupIndex, MyIndex);
            PlayerFollower.Instance.UpdatePlayerFollowLastBound(transform.position.x + length);
            TriggerSent = true;
        }
    }

    public float getObjectLength()
    {
        return transform.position.x + length;
    }

}
