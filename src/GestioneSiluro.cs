using UnityEngine;

public class GestioneSiluro : MonoBehaviour
{
    public bool prua;

    public bool inondato;
    public bool lanciato;

    public SpriteRenderer spiaInondato;
    public SpriteRenderer spiaPresente;

    public Radar myradar;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Flooding is counted as a wasted tube until the torpedo is fired.
    /// </summary>
    public void Inonda() {
        if (inondato || !myradar.working)
            return;
        inondato=true;
        spiaInondato.color=Color.white;
        Control.segnapunti.TubesWasted++;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// A tube fires once and only after flooding; a sunk boat's tubes do nothing.
    /// </summary>
    public void Lancia() {
        if (!inondato || !myradar.working)
            return;
        if (lanciato)
            return;

        lanciato=true;
        Control.segnapunti.TorpedoWasted++;
        // Firing moves the tube from wasted tubes to wasted torpedoes; a hit later takes the
        // torpedo back off.
        Control.segnapunti.TubesWasted--;
        Control.segnapunti.TorpedoLeft--;
        spiaPresente.color=new Color(1,1,1,0.33f);
        myradar.Lancia(prua);
    }
}
