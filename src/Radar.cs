/*
 * Draws each player boat's radar and links its two torpedo tubes to that boat. Every frame it
 * clears the old blips. If the radar still works, it places a blip for every boat and every
 * Torpedo-tagged object near its own boat. Lancia passes a launch to the boat. Muori shuts the
 * radar down and writes off the torpedoes that were never fired.
 */
using System.Collections.Generic;
using UnityEngine;

public class Radar : MonoBehaviour
{
    List<GameObject> puntiradar= new List<GameObject>();
    public int IDDisplay; 
    public int Submarine;
    public Submarine sub;
    public GestioneSiluro prua;
    public GestioneSiluro poppa;
    public bool working;
    public GameObject puntocampione;
    public GameObject originedegliassi;

    public GameObject noise;

    private float scale=0.5f;

    void Awake() {
        prua.myradar=this;
        poppa.myradar=this;
    }

    // Update is called once per frame
    void Update()
    {
        // Blips are destroyed before the working check, so a dead radar ends up blank.
        foreach(GameObject g in puntiradar)
            Destroy(g);
        puntiradar.Clear();
        if (!working)
            return;
        foreach (Submarine s in Control.me.Sottomarini)
            if (s!=null) { //NOTA: ATTENZONE, NULL AL POSTO DEL SOTTO MARINO!
                Vector3 p=(s.transform.position-sub.transform.position)*scale;
                // Offsets are halved, so the 1.522 display range covers about 3.04 world units.
                if (p.magnitude > 1.522f) {
                    continue;
                }
                GameObject point=Instantiate(puntocampione);
                point.SetActive(true);
                point.transform.parent=originedegliassi.transform;
                point.transform.localPosition=p;
                puntiradar.Add(point);
            }
        GameObject[] torpedi=GameObject.FindGameObjectsWithTag("Torpedo");
        foreach (GameObject t in torpedi) {
             Vector3 p=(t.transform.position-sub.transform.position)*scale;
             if (p.magnitude > 1.522f) {
                    continue;
                }
              GameObject point=Instantiate(puntocampione);
                point.SetActive(true);
                point.transform.parent=originedegliassi.transform;
                point.transform.localScale=Vector3.one*0.6f;
                point.GetComponent<SpriteRenderer>().color=Color.red;
                point.transform.localPosition=p;
                puntiradar.Add(point);
        }
    }
    public void Lancia(bool prua) {
        if (!working)
            return;
        sub.SpawnTorpedo(prua);
    }
    public void Muori() {
        working=false;
        if (!prua.lanciato)
            Control.segnapunti.TorpedoLeft-=1;
         if (!poppa.lanciato)
            Control.segnapunti.TorpedoLeft-=1;
        noise.SetActive(true);
        GetComponent<AudioSource>().Play();
    }
}
