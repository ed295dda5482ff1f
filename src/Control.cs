/*
 * Spawns the boats from one hidden template and ends the match from the shared score record. Awake
 * builds six player boats plus enemies, pairing each player boat with a radar. Update copies the
 * elapsed time into the static Segnapunti and checks for an end. Other scripts also change
 * Segnapunti and reach this instance through me, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Control : MonoBehaviour
{
    public static Segnapunti segnapunti=new Segnapunti();
    public GameObject Subcampione;

    public static Control me;

    public GameObject Cuordiassi;

    public List<Submarine> Sottomarini=new List<Submarine>();

    public static int enemies=1;
    public GameObject debriefing;

    public List<Radar> Radari=new List<Radar>();

    public float scale=0.5f;

    public bool running=true;

    private float t0=0;
    // Start is called before the first frame update
    void Awake()
    {
        t0=Time.time;
        // With scale 0.5 the parent doubles and each child's x halves, so child x comes back to 1
        // in world size.
        Cuordiassi.transform.localScale=Vector3.one*1/scale;
        foreach (Transform t in Cuordiassi.transform) {
            t.transform.localScale= new Vector3(scale,3,1);
        }
        Subcampione.SetActive(false);
        me=this;
        // Radari needs at least six entries: IDs 0-5 are player boats tied to a radar, and IDs
        // from 6 up are enemies without one.
        for (int i=0;i<6+enemies;i++) {
            GameObject nuovo=Instantiate(Subcampione);
            nuovo.SetActive(true);
            nuovo.transform.parent= this.gameObject.transform;
            Submarine sottomarino=nuovo.GetComponent<Submarine>();
            Sottomarini.Add(sottomarino);
            sottomarino.ID=i;
            if (i>=6)
                sottomarino.Bastardo=true;
            else {
                Radari[i].sub=sottomarino;
                sottomarino.myradar=Radari[i];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!running)
            return;
        segnapunti.Time=Time.time-t0;
        // Both checks run in the same frame, so if both hold, Loose runs after Win and Victory
        // ends false.
        if (segnapunti.Killings>=enemies)
            Win();
        if (segnapunti.Losses>2 || segnapunti.TorpedoLeft<=0)
            Loose();
    }

    public void Win() {
        segnapunti.Victory=true;
        running=false;
        debriefing.SetActive(true);

    }

    public void Loose() {
        segnapunti.Victory=false;
        running=false;
        debriefing.SetActive(true);
    }
}

public class Segnapunti {
   public float Time;
   public int TorpedoWasted;
   public int TubesWasted;
   public int Killings;
   public int Losses;
   public bool Victory;
   public int TorpedoLeft=12;


}
