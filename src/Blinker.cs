/*
 * Pulses a sprite's alpha over time, keeping the starting RGB captured in Awake.
 */
using UnityEngine;

public class Blinker : MonoBehaviour
{
    SpriteRenderer myrenderer;
    private Color mycolor;
    public float phase=0;
    public float scale=3;

    void Awake() {
        // Names starting with 'P' keep the set phase; all others get a random one.
        if (gameObject.name[0]!='P')
            phase=Random.value * Mathf.PI * 2;
        myrenderer=gameObject.GetComponent<SpriteRenderer>();
        mycolor=myrenderer.color;
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        float alpha = Mathf.Abs(Mathf.Sin(Time.time*scale+phase))*0.5f+0.5f;
        myrenderer.color = new Color(mycolor.r, mycolor.g, mycolor.b, alpha);
    }
}
