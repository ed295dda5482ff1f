/*
 * Moves a boat in a loop toward random points inside a ±4.6 by ±4.75 box. It plays its sound at
 * random gaps of up to 80 seconds and stops acting once the match ends. SpawnTorpedo clones the
 * hidden torpedo template at the bow or stern. A collision destroys both objects and counts a kill
 * for an enemy or a loss for a player boat.
 */
using UnityEngine;

public class Submarine : MonoBehaviour
{
    public int ID;
    Vector3 target;
    public Radar myradar;
    public GameObject Prua;
    public GameObject Poppa;

    public GameObject Torpedo;

    private float NextTime;

    public Sprite[] sprites;

    private AudioSource Claudia;

    public bool Bastardo=false;

    public static float speed=0.25f;

    private static Vector2 diagonale=new Vector2(4.6f,4.75f);
    void Awake()
    {
        Torpedo.SetActive(false);
        GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
        Claudia = GetComponent<AudioSource>();
        NextTime = Time.time + Random.Range(0f, 80f);
    }

    // Start is called before the first frame update
    void Start()
    {
        // target still holds its default zero here, so the boat heads to the local origin before
        // its first random point.
        transform.localPosition=GetTarget();
    }

    public Vector2 GetTarget() {
        return new Vector2(Random.Range(-diagonale.x,diagonale.x),Random.Range(-diagonale.y,diagonale.y));
       
    }

    void Update()
    {
        if (!Control.me.running)
            return;
        if (NextTime < Time.time) {
            Claudia.Play();
            NextTime = Time.time + Random.Range(0f, 80f);
        }
        Vector3 diff=target-transform.localPosition;
        // Subtracting 90 degrees turns the local +y axis toward the target.
        transform.rotation=Quaternion.Euler(0,0,Mathf.Rad2Deg*Mathf.Atan2(diff.y,diff.x)-90);
        transform.localPosition+=diff.normalized*speed*Time.deltaTime;
        if (diff.magnitude<0.1f)
            target=GetTarget();
    }

    public void SpawnTorpedo(bool prua) {
        GameObject pos = prua ? Prua : Poppa;
        GameObject torpedinho=Instantiate(Torpedo, pos.transform.position,pos.transform.rotation);
        torpedinho.SetActive(true);
    }

    void OnCollisionEnter(Collision collision) {
        Destroy(collision.gameObject);
        Destroy(gameObject);
        if (Bastardo) {
            Control.segnapunti.Killings++;
            // Takes back the TorpedoWasted increment made at launch, so the torpedo that scored a
            // kill does not cost points.
            Control.segnapunti.TorpedoWasted--;
        } else {
            Control.segnapunti.Losses++;
            myradar.Muori();
        }
    }

}
