using UnityEngine;

public class Torpedo : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        // Torpedoes run at 2.5 times boat speed, 0.625 units per second with the default speed.
        speed=Submarine.speed*2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local +y, the heading of the launching tube.
        transform.Translate(0,speed*Time.deltaTime,0);
    }
}
