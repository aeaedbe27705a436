/*
 * Forwards NGUI drags and clicks to notifyObject: a drag goes to Drag, and a click goes to
 * PlayAnimation with a random name.
 */
using UnityEngine;

public class DragRotate : MonoBehaviour {

    public GameObject notifyObject;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //处理拖动效果
    void OnDrag(Vector2 dis)
    {
        notifyObject.SendMessage("Drag", dis);
    }

    void OnClick()
    {   //点击后随机播放不同的动画效果
        string animationName = "attack";
        // The integer form of Range excludes 3, so each of the three names has a one-in-three
        // chance.
        int r = Random.Range(0, 3);
        if (r == 0)
        {
            animationName = "attack";
        }
        else if (r == 1)
        {
            animationName = "play";
        }
        else
        {
            animationName = "critical";
        }
        notifyObject.SendMessage("PlayAnimation", animationName);
    }

}
