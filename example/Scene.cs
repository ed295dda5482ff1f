/*
 * Builds by code the object tree the game's scripts expect: a Control with an inactive template
 * boat, three axis sprites, six radars and a hidden debriefing. Each radar gets a bow tube and a
 * stern tube. Each tube has two light sprites and two Bottone children that differ only in fuoco,
 * which Click matches on. Every object comes from Child, through Add when it carries a component.
 * Build starts with Engine.NewScene, so calling it again gives a fresh game, and the scripts'
 * Awake waits for the next Engine.Frame.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds in code what the game's scene holds, in its plainest form, with blank
// sprites.
public static class Scene
{
    static Sprite[] blank={new Sprite()};

    public static Control Build() {
        Engine.NewScene();
        Control control=Add<Control>(null, "Control");
        control.Subcampione=Boat();
        control.Cuordiassi=new GameObject("Cuordiassi");
        for (int i=0;i<3;i++)
            Add<SpriteRenderer>(control.Cuordiassi, "Asse");
        for (int i=0;i<6;i++)
            control.Radari.Add(Radar(i));
        Debriefing d=Add<Debriefing>(null, "Debriefing");
        d.gameObject.AddComponent<AudioSource>();
        d.victory=Add<Text>(d.gameObject, "Victory");
        d.text=Add<Text>(d.gameObject, "Text");
        d.text.text="Time @\nSunk @\nBoats lost @\nRadars lost @\nTorpedoes wasted @\nTubes wasted @\nScore @";
        d.gameObject.SetActive(false);
        control.debriefing=d.gameObject;
        return control;
    }

    // Clicks the tube's fire button, or its flood button.
    public static void Click(GestioneSiluro tube, bool fuoco) {
        // A child without a Bottone gives null, which never equals a bool, so the light sprites
        // are skipped.
        foreach (Transform t in tube.transform)
            if (t.GetComponent<Bottone>()?.fuoco==fuoco)
                Engine.Click(t.gameObject);
    }

    static GameObject Boat() {
        Submarine s=Add<Submarine>(null, "Subcampione");
        // Inactive, so Engine.Frame gives it no Start, Update or contacts.
        s.gameObject.SetActive(false);
        s.gameObject.AddComponent<SpriteRenderer>();
        s.gameObject.AddComponent<AudioSource>();
        // Contact needs centres within the summed radii: 0.1 for two boats, 0.07 for a boat and a
        // torpedo.
        s.gameObject.AddComponent<SphereCollider>().radius=0.05f;
        s.sprites=blank;
        s.Prua=Child(s.gameObject, "Prua");
        s.Prua.transform.localPosition=new Vector3(0, 0.1f);
        s.Poppa=Child(s.gameObject, "Poppa");
        s.Poppa.transform.localPosition=new Vector3(0, -0.1f);
        // The stern points the other way, so its local up faces backward.
        s.Poppa.transform.rotation=Quaternion.Euler(0, 0, 180);
        s.Torpedo=Add<Torpedo>(s.gameObject, "Torpedo").gameObject;
        s.Torpedo.tag="Torpedo";
        s.Torpedo.AddComponent<SpriteRenderer>();
        s.Torpedo.AddComponent<SphereCollider>().radius=0.02f;
        return s.gameObject;
    }

    static Radar Radar(int i) {
        Radar r=Add<Radar>(null, "Radar"+i);
        r.gameObject.AddComponent<AudioSource>();
        r.working=true;
        r.prua=Tube(r, true);
        r.poppa=Tube(r, false);
        r.originedegliassi=Child(r.gameObject, "Origine");
        r.puntocampione=Add<Blinker>(r.gameObject, "Punto").gameObject;
        r.puntocampione.AddComponent<SpriteRenderer>();
        r.puntocampione.SetActive(false);
        Noise n=Add<Noise>(r.gameObject, "Noise");
        n.noises=blank;
        n.gameObject.AddComponent<SpriteRenderer>();
        n.gameObject.SetActive(false);
        r.noise=n.gameObject;
        return r;
    }

    static GestioneSiluro Tube(Radar r, bool prua) {
        GestioneSiluro t=Add<GestioneSiluro>(r.gameObject, prua ? "Prua" : "Poppa");
        t.prua=prua;
        t.gameObject.AddComponent<AudioSource>();
        t.spiaInondato=Add<SpriteRenderer>(t.gameObject, "Inondato");
        // Program's Lights reads alpha 0 as off and 1 as on; the torpedo light keeps white's alpha
        // of 1.
        t.spiaInondato.color=new Color(1, 1, 1, 0);
        t.spiaPresente=Add<SpriteRenderer>(t.gameObject, "Presente");
        Add<Bottone>(t.gameObject, "Fuoco").fuoco=true;
        Add<Bottone>(t.gameObject, "Inonda");
        return t;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new() {
        return Child(parent, name).AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name) {
        GameObject g=new GameObject(name);
        if (parent!=null)
            g.transform.parent=parent.transform;
        return g;
    }
}
