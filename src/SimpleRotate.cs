using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public int speed = 50;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // speed is in degrees per second about Y, so 50 makes a full turn in 7.2 s at any frame
        // rate.
        transform.Rotate(0, Time.deltaTime*speed, 0);
    }
}
