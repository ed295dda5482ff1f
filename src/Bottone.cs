/*
 * Forwards a left click on this object to the parent's GestioneSiluro, firing when fuoco is set
 * and flooding otherwise.
 */
using UnityEngine;

public class Bottone : MonoBehaviour
{

    public bool fuoco;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            if (fuoco)
                gameObject.transform.parent.GetComponent<GestioneSiluro>().Lancia();
            else
                gameObject.transform.parent.GetComponent<GestioneSiluro>().Inonda();
        }
    }
}
