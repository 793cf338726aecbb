/*
 * Drives a five-star rating panel. TouchOnStar broadcasts ClickedOnStar with the clicked object,
 * and this class handles it. Picking a star fills that star and every star before it, blanks the
 * rest, and switches the RateContactButton sprite between Rate and Contact. That sprite is the
 * only state the final button press reads. Rate opens a URL, any other sprite opens a mailto link,
 * and both paths then load scene 0. Start first disables the listed colliders so their objects
 * stop getting mouse events.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour {

    public GameObject RateContactButton;
    /// <summary>
    /// These sprites are swapped onto RateContactButton, and the one currently shown decides which
    /// action a press of that button takes.
    /// </summary>
    public Sprite Rate, Contact;

    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public GameObject Star4;
    public GameObject Star5;
    public GameObject Close;
    /// <summary>
    /// These are the filled and blank star looks. Each star also moves vertically to FillStarY or
    /// BlankStarY to match its look, keeping its x and z.
    /// </summary>
    public Sprite FillStar;
    public Sprite BlankStar;

    public float FillStarY;
    public float BlankStarY;

    public BoxCollider2D[] CollidersToDeactivate;

    /// <summary>
    /// Holds the last star chosen; each star branch of ClickedOnStar writes it.
    /// </summary>
    private GameObject SelectedStar;

	// Use this for initialization
	void Start () {
        // Disabling a 2D collider stops Unity from sending OnMouseDown and similar events to its
        // object, so these objects cannot be clicked through the panel.
        foreach (BoxCollider2D coll in CollidersToDeactivate)
        {
            coll.enabled = false;
        }
	}

    /// <summary>
    /// This is the single entry point for every click on the panel. The argument is compared by
    /// reference against each star, then Close, and any other object falls through to the rate or
    /// contact action. Stars are cumulative: clicking Star3 fills Star1 to Star3 at FillStarY and
    /// blanks Star4 and Star5 at BlankStarY.
    /// </summary>
    public void ClickedOnStar(GameObject Star)
    {
        Debug.Log(Star.name);
        if (Star == Star1)
        {
            Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x, FillStarY, Star1.transform.localPosition.z);
            Star2.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x, BlankStarY, Star2.transform.localPosition.z);
            Star3.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x, BlankStarY, Star3.transform.localPosition.z);
            Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x, BlankStarY, Star4.transform.localPosition.z);
            Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x, BlankStarY, Star5.transform.localPosition.z);

            // One or two stars switch the button to Contact, so a press sends mail instead of
            // opening the URL.
            RateContactButton.GetComponent<SpriteRenderer>().sprite = Contact;

            SelectedStar = Star1;
        }
        else if (Star == Star2)
        {
            Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x, FillStarY, Star1.transform.localPosition.z);
            Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x, FillStarY, Star2.transform.localPosition.z);
            Star3.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x, BlankStarY, Star3.transform.localPosition.z);
            Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x, BlankStarY, Star4.transform.localPosition.z);
            Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x, BlankStarY, Star5.transform.localPosition.z);

            RateContactButton.GetComponent<SpriteRenderer>().sprite = Contact;

            SelectedStar = Star2;
        }
        else if (Star == Star3)
        {
            Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x, FillStarY, Star1.transform.localPosition.z);
            Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x, FillStarY, Star2.transform.localPosition.z);
            Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x, FillStarY, Star3.transform.localPosition.z);
            Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x, BlankStarY, Star4.transform.localPosition.z);
            Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x, BlankStarY, Star5.transform.localPosition.z);

            // Three to five stars switch the button to Rate.
            RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;

            SelectedStar = Star3;
        }
        else if (Star == Star4)
        {
            Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x, FillStarY, Star1.transform.localPosition.z);
            Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x, FillStarY, Star2.transform.localPosition.z);
            Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x, FillStarY, Star3.transform.localPosition.z);
            Star4.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x, FillStarY, Star4.transform.localPosition.z);
            Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
            Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x, BlankStarY, Star5.transform.localPosition.z);

            RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;

            SelectedStar = Star4;
        }
        else if (Star == Star5)
        {
            Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x, FillStarY, Star1.transform.localPosition.z);
            Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x, FillStarY, Star2.transform.localPosition.z);
            Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x, FillStarY, Star3.transform.localPosition.z);
            Star4.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x, FillStarY, Star4.transform.localPosition.z);
            Star5.GetComponent<SpriteRenderer>().sprite = FillStar;
            Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x, FillStarY, Star5.transform.localPosition.z);

            RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;

            SelectedStar = Star5;
        }
        else if (Star == Close)
        {
            // Close returns to scene 0 without taking the rate or contact action.
            Application.LoadLevel(0);
        }
        else
        {
            // Reads the sprite last set by a star branch; if no star was clicked yet, the sprite
            // assigned in the scene decides. Example: after Star2 the sprite is Contact, so the
            // mailto branch runs.
            if (RateContactButton.GetComponent<SpriteRenderer>().sprite == Rate)
            {
                Debug.Log("Rate");

                Application.OpenURL("");
            }
            else
            {
                string subject = "bla";
                string body = "bla";
                
                // The subject and body are appended directly as the query parameters of the mailto
                // link.
                Application.OpenURL("mailto:support@studio.example?subject=" + subject + "&body=" + body);
            }
            // Both actions end by loading scene 0, the same scene Close loads.
            Application.LoadLevel(0);
        }
    }
}
