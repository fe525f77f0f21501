/*
 * Oscillates the object along local X or Z over time, keeping its other two local coordinates each
 * frame and centring the motion on the local origin.
 */
using UnityEngine;

public class blockmove : MonoBehaviour {
	public float length = 10f;//block move length
    public float speed = 5f;//ÒÆ¶¯ËÙ¶È
    public bool moveOnX;
    float halfLength;//³¤¶ÈµÄÒ»°ë
    
    // Use this for initialization
    void Start() 
    { 
        // Computed only once in Start, so later changes to length leave the centre offset stale.
        halfLength = length / 2;//³õÊ¼»¯0.5800000
       

    }

    // Update is called once perfram
    void Update()
    {
        // PingPong returns 0 to length; subtracting halfLength centres it, so length 10 gives -5
        // to 5.
        if (moveOnX)
        {
            //Ê¹ÎïÌåÑØ×ÅÖ¸¶¨µÄÖá ³¤¶ÈÎªLenghËæÊ±¼äÍù ×óÒÆ¶¯  
            transform.localPosition = new Vector3(Mathf.PingPong(Time.time * speed, length) - halfLength,
                                                   transform.localPosition.y,
                                                   transform.localPosition.z);
            
        }
        else
        {
            transform.localPosition = new Vector3( transform.localPosition.x,
                                                   transform.localPosition.y,
                                                   Mathf.PingPong(Time.time * speed, length) - halfLength);
            
        }
    }
}
