/*
 * Slides a hand of two cards between a start marker and an end marker, and tells BlackjackScript
 * when each slide finishes. It can also shake the hand in place. Appear and Disappear reset the
 * shared appearTimer and set a flag that Update acts on. If both flags are set, only the appearing
 * branch runs.
 */
using UnityEngine;

public class BlackjackHandScript : MonoBehaviour
{
    [SerializeField] private GameObject card1;
    [SerializeField] private GameObject card2;

    [SerializeField] private GameObject handPosStart;
    [SerializeField] private GameObject handPosEnd;

    private float appearTime = 2.0f;
    private float appearTimer;
    private bool appearing;
    private bool disappearing;

    [SerializeField] private BlackjackScript blackjack;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(appearing)
        {
            // HandAppeared is called on the frame the timer reaches appearTime, before that
            // frame's final Lerp, and clearing the flag stops further movement.
            if (appearTimer >= appearTime)
            {
                blackjack.HandAppeared();
                appearing = false;
            }
            // Vector3.Lerp clamps t to 0..1, so any overshoot past appearTime holds the hand at
            // handPosEnd.
            transform.position = Vector3.Lerp(handPosStart.transform.position, handPosEnd.transform.position, Mathf.Min(appearTimer / appearTime, appearTime));
            appearTimer += Time.deltaTime;
        }
        else if (disappearing)
        {
            if (appearTimer >= appearTime)
            {
                disappearing = false;
            }
            transform.position = Vector3.Lerp(handPosEnd.transform.position, handPosStart.transform.position, Mathf.Min(appearTimer / appearTime, appearTime));
            appearTimer += Time.deltaTime;
            // BlackjackScript.HandDisappeared calls Appear straight back, so the hand starts
            // sliding in again right after this.
            if(!disappearing)
            {
                blackjack.HandDisappeared();
                appearTimer = 0;
            }
        }
    }
    public void Appear()
    {
        appearTimer = 0;
        appearing = true;
    }
    public void Disappear()
    {
        appearTimer = 0;
        disappearing = true;
    }

    public void SetText( int num1, int num2)
    {
        card1.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = num1.ToString();
        card2.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = num2.ToString();
    }

    public void Shake( float intensity)
    {
        // Each call replaces the position with a new random offset of up to intensity on x and y
        // around handPosEnd, so an intensity of zero rests the hand exactly on the end marker.
        transform.position = handPosEnd.transform.position + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0);
    }
}
