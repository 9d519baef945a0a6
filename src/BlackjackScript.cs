/*
 * Runs a repeating blackjack round against two random enemy cards. Start slides the table in, and
 * when that slide ends the hand slides in. The hand's HandAppeared callback then enables both card
 * slots and starts a 30 second timer. When both slots hold cards, Update calls BlackjackCompare,
 * which shows a verdict, clears the slots and hides the hand; if the timer runs out first, the
 * placed cards are thrown away instead. HandDisappeared then rerolls the enemy cards and brings
 * the hand back, so the rounds loop.
 */
using UnityEngine;
using TMPro;

public class BlackjackScript : MonoBehaviour
{
    //Player Cards
    [SerializeField] private Card card1;
    [SerializeField] private Card card2;

    [SerializeField] private TextMeshProUGUI cardText1;
    [SerializeField] private TextMeshProUGUI cardText2;

    [SerializeField] private Card enemyCard1;
    [SerializeField] private Card enemyCard2;

    /// <summary>
    /// The cards placed in these slots are summed against the enemy total; the slots are disabled
    /// between rounds and re-enabled in HandAppeared.
    /// </summary>
    [SerializeField] private CardSlot cardSlot1; 
    [SerializeField] private CardSlot cardSlot2;

    [SerializeField] private BlackjackHandScript hand;
    [SerializeField] private GameObject table;

    [SerializeField] private GameObject tablePosStart;
    [SerializeField] private GameObject tablePosEnd;
    private float appearTime = 2.0f;
    private bool appearing;
    private float appearTimer;

    /// <summary>
    /// Found in Start and asked for two replacement cards when cards are thrown away; GenCard only
    /// queues them, and the cards appear in later frames.
    /// </summary>
    private CardGen gen;

    [SerializeField] private GameObject text;
    /// <summary>
    /// Seconds a round waits for both cards before it times out.
    /// </summary>
    private float blackJackTime = 30.0f;
    private float blackjackTimer;

    /// <summary>
    /// True from HandAppeared until a comparison or a timeout ends the round; it gates the timer
    /// and the shake.
    /// </summary>
    private bool active;

    // Start is called before the first frame update
    void Start()
    {
        gen = FindObjectOfType<CardGen>();
        RandomEnemyCards();
        table.SetActive(true);
        appearing = true;
    }

    // Update is called once per frame
    void Update()
    {
        //Appear
        if (appearing)
        {
            if(appearTimer >= appearTime)
            {
                appearing = false;
                hand.Appear();
            }

            // Lerp clamps t, so the table settles on tablePosEnd once the slide ends.
            table.transform.position = Vector3.Lerp(tablePosStart.transform.position, tablePosEnd.transform.position, Mathf.Min(appearTimer / appearTime, appearTime));
            appearTimer += Time.deltaTime;
        }

        //Cards are inserted
        if (cardSlot1.cardInSlot != null && cardSlot2.cardInSlot != null)
        {
            BlackjackCompare();
        }
        if( active)
        {
            blackjackTimer += Time.deltaTime;
            // Shaking starts only in the second half of the round: it is 0 until 15 s, then timer
            // / 30 - 0.5, so 24 s gives 0.3 and 30 s gives 0.5.
            hand.Shake(Mathf.Max((blackjackTimer / blackJackTime) - 0.5f, 0.0f));
            if (blackjackTimer >= blackJackTime)
            {
                active = false;
                text.GetComponent<TextMeshProUGUI>().text = "Don't waste my time";
                if (cardSlot1.cardInSlot != null)
                {
                    cardSlot1.cardInSlot.Yeet();
                    // Yeet only moves the card, so the card and the slot are unlinked here to
                    // stop a comparison next frame.
                    cardSlot1.ClearSlot();
                }
                if (cardSlot2.cardInSlot  != null)
                {
                    cardSlot2.cardInSlot.Yeet();
                    cardSlot2.ClearSlot();
                }

                // Two new cards are queued one unit to each side of this object to replace the
                // discarded ones.
                gen.GenCard(transform.position + new Vector3(1.0f, 0, 0));
                gen.GenCard(transform.position + new Vector3(-1.0f, 0, 0));
                hand.Disappear();

            }
        }
    }
    //Take into account player has 2 cards - Randomly sets cards
    void RandomPlayerCard()
    {
        // Integer Random.Range excludes its upper bound, so numbers run from 1 to 21 and colours
        // from 0 to 3.
        card1.number = Random.Range(1, 22);
        card1.color = (Card.CardColor)Random.Range(0, 4);
        card1.icons.Clear();
        // The loop bound Random.Range(1, 4) is drawn again at every check, so the icon count is
        // not a single pick from 1 to 3. The inner while retries until it draws an icon the card
        // lacks, which always succeeds because at most three of the twelve are taken.
        for (int icon = 0; icon < Random.Range(1, 4); icon++)
        {
            bool newIcon = false;
            while (!newIcon)
            {
                int iconNum = Random.Range(0, 12);
                if (card1.icons.Contains((Card.CardIcon)iconNum) == false)
                {
                    card1.icons.Add((Card.CardIcon)iconNum);
                    newIcon = true;
                }
            }
        }

        card2.number = Random.Range(1, 22);
        card2.color = (Card.CardColor)Random.Range(0, 4);
        card2.icons.Clear();
        for (int icon = 0; icon < Random.Range(1, 4); icon++)
        {
            bool newIcon = false;
            while (!newIcon)
            {
                int iconNum = Random.Range(0, 12);
                if (card2.icons.Contains((Card.CardIcon)iconNum) == false)
                {
                    card2.icons.Add((Card.CardIcon)iconNum);
                    newIcon = true;
                }
            }
        }
    }

    void RandomEnemyCards()
    {
        // Enemy numbers run from 1 to 10, so the enemy total is between 2 and 20, and each icon is
        // one of Heart, Diamond, Spade or Club.
        enemyCard1.number = Random.Range(1, 11);
        enemyCard1.color = (Card.CardColor)Random.Range(0, 4);
        enemyCard1.icons.Clear();
        enemyCard1.icons.Add( (Card.CardIcon)Random.Range(0, 4));

        enemyCard2.number = Random.Range(1, 11);
        enemyCard2.color = (Card.CardColor)Random.Range(0, 4);
        enemyCard2.icons.Clear();
        enemyCard2.icons.Add((Card.CardIcon)Random.Range(0, 4));

        // Only the enemy numbers are shown, through the two UI texts.
        cardText1.text = enemyCard1.number.ToString();
        cardText2.text = enemyCard2.number.ToString();
    }
    //Regular blackjack comparison
    void BlackjackCompare()
    {
        // Example: the enemy has 7 + 9 = 16. A player with 20 + 5 = 25 busts, 10 + 4 = 14 loses, 9
        // + 7 = 16 draws and 10 + 8 = 18 wins.
        int enemyHand = enemyCard1.number + enemyCard2.number;
       
        int playerHand = cardSlot1.cardInSlot.number + cardSlot2.cardInSlot.number;

        //if player busts
        if (playerHand > 21)
        {
            Debug.Log("Bust");
            text.GetComponent<TextMeshProUGUI>().text = "Hah you bust";
            cardSlot1.cardInSlot.Yeet();
            cardSlot1.ClearSlot();
            cardSlot2.cardInSlot.Yeet();
            cardSlot2.ClearSlot();

            // Only a bust or a loss queues replacement cards; a draw throws the cards away without
            // replacing them.
            gen.GenCard(transform.position + new Vector3(1.0f, 0, 0));
            gen.GenCard(transform.position + new Vector3(-1.0f, 0, 0));
        }
        //player loses
        else if(playerHand < enemyHand)
        {
            Debug.Log("Lose");
            text.GetComponent<TextMeshProUGUI>().text = "You lost";
            cardSlot1.cardInSlot.Yeet();
            cardSlot1.ClearSlot();
            cardSlot2.cardInSlot.Yeet();
            cardSlot2.ClearSlot();

            gen.GenCard(transform.position + new Vector3(1.0f, 0, 0));
            gen.GenCard(transform.position + new Vector3(-1.0f, 0, 0));
        }
        //its a draw
        else if(playerHand == enemyHand)
        {
            Debug.Log("Draw");
            text.GetComponent<TextMeshProUGUI>().text = "Darn a draw";
            cardSlot1.cardInSlot.Yeet();
            cardSlot1.ClearSlot();
            cardSlot2.cardInSlot.Yeet();
            cardSlot2.ClearSlot();
        }
        //player won
        else
        {
            Debug.Log("Win");
            // On a win the cards are unlinked but not thrown, so they stay where they were placed.
            cardSlot1.ClearSlot();
            cardSlot2.ClearSlot();
            text.GetComponent<TextMeshProUGUI>().text = "You won";
        }
        // Starts the slide out; its end calls HandDisappeared to set up the next round.
        hand.Disappear();
        // Setting cardInSlot to null here keeps the both-slots check in Update false until new
        // cards are placed.
        cardSlot1.cardInSlot = null;
        cardSlot2.cardInSlot = null;
        cardSlot1.gameObject.SetActive(false);
        cardSlot2.gameObject.SetActive(false);
        active = false;
    }

    /// <summary>
    /// Called by the hand when its slide in finishes; resetting the timer gives each round the full
    /// 30 seconds.
    /// </summary>
    public void HandAppeared()
    {
        cardSlot1.gameObject.SetActive(true);
        cardSlot2.gameObject.SetActive(true);
        text.GetComponent<TextMeshProUGUI>().text = "Beat this";
        text.SetActive(true);
        blackjackTimer = 0.0f;
        active = true;
    }

    /// <summary>
    /// Called by the hand when its slide out finishes, so the new enemy numbers are set before the
    /// hand shows again.
    /// </summary>
    public void HandDisappeared()
    {
        RandomEnemyCards();
        text.SetActive(false);
        hand.Appear();
    }

}
