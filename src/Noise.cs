using UnityEngine;

public class Noise : MonoBehaviour
{

    public Sprite[] noises;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite=noises[Random.Range(0,noises.Length)];
        gameObject.transform.rotation=Quaternion.Euler(0,0,Random.value*360);
    }
}
