/*
 * Runs the game from a console: builds the scene, plays its first frame, then reads one command
 * per line until input ends. Each command clicks a tube's flood or fire button, advances frames,
 * or prints what one radar shows. Each click is followed by a frame so its effects play out, and
 * Play ends the process once the debriefing appears.
 */
using System;
using UnityEngine;

Control control=Scene.Build();
Engine.Frame();
string line;
while ((line=Console.ReadLine())!=null) {
    string[] w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // R must parse and lie from 0 to 5; otherwise radar is null and the line gets the help text.
    Radar radar=w.Length>1 && int.TryParse(w[1], out int r) && r>=0 && r<6 ? control.Radari[r] : null;
    if (w.Length==3 && radar!=null && (w[0]=="flood" || w[0]=="fire") && (w[2]=="prua" || w[2]=="poppa")) {
        Scene.Click(w[2]=="prua" ? radar.prua : radar.poppa, w[0]=="fire");
        Play(1);
    } else if (w.Length==2 && w[0]=="wait" && float.TryParse(w[1], out float s)) {
        // The frame count is S/0.02 truncated, one per default 0.02 s step of Engine.Frame; a
        // negative S plays none.
        Play((int)(s/0.02f));
    } else if (w.Length==2 && w[0]=="radar" && radar!=null) {
        foreach (Transform t in radar.originedegliassi.transform)
            Console.WriteLine((t.localScale.x<1 ? "torpedo" : "boat")+" at "+t.localPosition.x.ToString("0.00")+", "+t.localPosition.y.ToString("0.00"));
        Lights("prua", radar.prua);
        Lights("poppa", radar.poppa);
        if (radar.noise.activeSelf)
            Console.WriteLine("noise");
    } else {
        Console.WriteLine("commands: flood R prua|poppa, fire R prua|poppa, wait S, radar R (R from 0 to 5)");
    }
}

// Plays frames; once the debriefing opens, plays its first frame, prints it and ends.
void Play(int frames) {
    for (int i=0;i<frames;i++) {
        Engine.Frame();
        if (control.debriefing.activeSelf) {
            Engine.Frame();
            Debriefing d=control.debriefing.GetComponent<Debriefing>();
            Console.WriteLine(d.victory.text+"\n"+d.text.text);
            Environment.Exit(0);
        }
    }
}

static void Lights(string name, GestioneSiluro tube) {
    Console.WriteLine(name+": flood "+(tube.spiaInondato.color.a==1 ? "on" : "off")+", torpedo "+(tube.spiaPresente.color.a==1 ? "lit" : "dim"));
}
