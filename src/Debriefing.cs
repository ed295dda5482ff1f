/*
 * Fills the debriefing template when it first shows. It writes the result banner and plays a sound
 * only on victory. Then it puts score values in place of the '@' separators in the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Debriefing : MonoBehaviour
{

    public Text text;
    public Text victory;
    // Start is called before the first frame update
    void Start()
    {
        victory.text = Control.segnapunti.Victory ? "VITTORIA" : "SCONFITTA";
        if (Control.segnapunti.Victory)
            GetComponent<AudioSource>().Play();
        string t=text.text;
        List<string> repl=new List<string>();
        // Whole minutes and zero-padded seconds, for example 125.7 seconds gives "2:05".
        repl.Add(Mathf.FloorToInt(Control.segnapunti.Time/60).ToString()+":"+((int)Control.segnapunti.Time%60).ToString("00"));
        repl.Add(Control.segnapunti.Killings.ToString()+"/"+ Control.enemies);
        repl.Add(Control.segnapunti.Losses.ToString());
        repl.Add(Control.segnapunti.Losses.ToString());
        repl.Add(Control.segnapunti.TorpedoWasted.ToString());
        repl.Add(Control.segnapunti.TubesWasted.ToString());
        // Sinking one enemy with 1 torpedo wasted, 2 flooded, unfired tubes and 1 loss:
        // -10-80-300+1000 = 610.
        int punti=-Control.segnapunti.TorpedoWasted*10-Control.segnapunti.TubesWasted*40-Control.segnapunti.Losses*300+Control.segnapunti.Killings*1000;
        repl.Add(punti.ToString());
        // Each fragment is followed by the next value in order, so a template with more than seven
        // fragments throws. Text after the final '@' also gets a value appended.
        string[] split=t.Split(new char[]{'@'},System.StringSplitOptions.RemoveEmptyEntries);
        string r="";
        for (int i=0;i<split.Length;i++) {
            r+=split[i]+repl[i];
        }
        text.text=r;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
