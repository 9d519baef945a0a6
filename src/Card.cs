using System.Collections.Generic;
using UnityEngine;

public class Card : MonoBehaviour
{
    public int number;

    /* Card Colour is an enum switch
     * 
     * Red
     * Green
     * Blue
     * Yellow
     */
    public CardColor color;
    /* Card Icon is an enum switch
     * 
     * Heart
     * Diamond
     * Spade
     * Club
     * Rock
     * Scissors
     * Paper
     * Lizard
     * Hand
     * Sword
     * Minus
     * Division
     */
    public List<CardIcon> icons;
    public CardSlot slot;
    public float yeetDuration = 0.5f;
    public AnimationCurve yeetCurve;

    private Vector2 yeetOrigin;
    private Vector2 yeetDestination;
    private float yeetTimeRemaining;

    public float flipDuration = 0.3f;
    private float flipTimeRemaining;

    private bool halfFlipped;

    public SpriteRenderer sprite;
    public GameObject back;
    public GameObject destroyPrefab;

    void OnDestroy()
    {
        // Every destroyed card spawns destroyPrefab, so destroyPrefab must be assigned.
        Instantiate(destroyPrefab, transform.position, Quaternion.identity);
    }

   public void Yeet()
    {
        // The card lands in a ring around deckPos, between deckRadius and boardRadius away, in a
        // random direction.
        Vector2 direction = Random.insideUnitCircle.normalized;
        float distance = Random.Range(GameManager.deckRadius, GameManager.boardRadius);
        yeetOrigin = transform.position;
        yeetDestination = GameManager.deckPos + (direction * distance);
        yeetTimeRemaining = yeetDuration;
        // 1.2 is the same full width that Flip scales back up to.
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        transform.rotation = Quaternion.identity;
    }

    public enum CardColor
    {
        Red,
        Green,
        Blue,
        Yellow
    };

    public enum CardIcon 
    {
        Heart, 
        Diamond, 
        Spade, 
        Club,
        Rock,
        Scissors,
        Paper,
        Lizard,
        Hand,
        Sword,
        Minus,
        Division
    };

    //If In Motion truthy
    public bool IsYeeting()
    {
        // While this is true, OnReleased ignores drops.
        return yeetTimeRemaining > 0.0f;
    }

    public void Flip()
    {
        sprite.enabled = false;
        // The flip is two halves of flipDuration/2 (0.15 s at 0.3): the first shrinks x to 0 with
        // the sprite hidden, the second grows it back.
        flipTimeRemaining = flipDuration / 2;
        halfFlipped = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only objects tagged PlayerCard flip when they spawn.
        if (gameObject.CompareTag("PlayerCard"))
        {
            Flip();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (flipTimeRemaining > 0.0f)
        {
            flipTimeRemaining -= Time.deltaTime;
            if (flipTimeRemaining <= 0.0f)
            {
                if (!halfFlipped)
                {
                    sprite.enabled = true;
                    halfFlipped = true;
                    flipTimeRemaining = flipDuration / 2;
                }
                else
                {
                    // The second half ends at full width.
                    Vector3 scale = transform.localScale;
                    scale.x = 1.2f;
                    transform.localScale = scale;
                }
            }
            else
            {
                Vector3 scale = transform.localScale;
                float lerp = flipTimeRemaining / (flipDuration / 2);
                if (halfFlipped)
                {
                    lerp = 1.0f - lerp;
                }
                scale.x = 1.2f * lerp;
                transform.localScale = scale;
            }
        }
        //Flying till it reaches its destination
        if (yeetTimeRemaining > 0.0f)
        {
            yeetTimeRemaining -= Time.deltaTime;
            if (yeetTimeRemaining < 0.0f)
            {
                // Clamped so the final frame evaluates the curve at exactly 1 and reaches
                // yeetDestination.
                yeetTimeRemaining = 0.0f;
            }
            float lerp = yeetCurve.Evaluate(Mathf.InverseLerp(0.0f, yeetDuration, yeetDuration - yeetTimeRemaining));
            Vector2 position = Vector2.Lerp(yeetOrigin, yeetDestination, lerp);
            // z -1 matches the depth used when a card snaps into a slot.
            transform.position = new Vector3( position.x, position.y, -1.0f);
        }
    }

 
    public void OnPickedUp()
    {
        //detaches slots when picked up
        if (slot)
        {
            // The slot is cleared before the hook, so OnCardRemoved sees an empty slot.
            slot.cardInSlot = null;
            slot.OnCardRemoved(this);
        }
        slot = null;
    }

    /// <summary>
    /// newSlot must be non-null; CanAcceptCard is called on it directly.
    /// </summary>
    public void OnReleased(CardSlot newSlot)
    {
        if (IsYeeting())
        {
            return;
        }

        //If the card slot cant accept the card
        if (!newSlot.CanAcceptCard(this))
        {
            // A card the slot refuses is thrown back around the deck.
            Yeet();
            return;
        }

        //If there is already something in the slot
        if (newSlot.cardInSlot)
        {
            //If slot is locked can also return
            if (newSlot.locked)
            {
                Yeet();
                return;
            }

            // The card being replaced drops its slot link before it is thrown, so it no longer
            // claims this slot.
            newSlot.cardInSlot.slot = null;
            newSlot.cardInSlot.Yeet();
        }

        //Assigns slot
        newSlot.cardInSlot = this;
        slot = newSlot;
        //Snaps to where slot is
        Vector3 position = slot.transform.position;
        position.z = -1.0f;
        transform.position = position;
        // Called after both links are set, so the hook sees cardInSlot and slot already assigned.
        slot.OnCardAdded(this);
    }

    void OnDrawGizmos()
    {
        if (IsYeeting())
        {
            Gizmos.DrawWireSphere(yeetOrigin, 0.25f);
            Gizmos.DrawWireSphere(yeetDestination, 0.5f);
        }
    }
}
