using UnityEngine;

public class GoBackToSummon : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {		
	}

    void OnMouseDown()
    {
        // Only the defeated screen material returns to the summon room; other materials on this
        // display ignore clicks.
        if (transform.GetComponent<Renderer>().material.name.Contains("defeatedScreen"))
        {
            Application.LoadLevel("Summon Room");
        }
    }
}
