using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using static Card;

/// <summary>
/// Cards share one UI template that is drawn into card_texure_gen. The template is set up in one
/// frame and read back in the next, so that frame can render the UI first. Only one card is built
/// at a time.
/// </summary>
public class CardGen : MonoBehaviour
{
    /* Card array as icons are too large to be replicated outside of ui
     * Icons are stored in there own lists for selection
     * Types Hearts, Diamonds, Spades, Clubs, Rock, Paper, Scissor, Lizard, Hand, Sword, Minus, Division
     */ 
    public GameObject card_prefab;
    //Raw texture from render texture
    public RenderTexture card_texure_gen;
    //UI To be displayed 
    public UnityEngine.UI.Image background;
    public UnityEngine.UI.Image icon_one;
    public UnityEngine.UI.Image icon_two;
    public UnityEngine.UI.Image icon_three;
    public UnityEngine.UI.Image icon_four;
    public TextMeshProUGUI text;
    public UnityEvent<GameObject> card_produced;
   

    //Increases the odds to have all icons assigned too
    public int tier_one_weighting = 100;
    public int tier_two_weighting = 20;
    public int tier_three_weighting = 5;
    public int tier_four_weighting = 1;
    //Icons 
    public List<Sprite> hearts;
    public List<Sprite> diamonds;
    public List<Sprite> spades;
    public List<Sprite> clubs;
    public List<Sprite> rocks;
    public List<Sprite> scissors;
    public List<Sprite> papers;
    public List<Sprite> lizards;
    public List<Sprite> hands;
    public List<Sprite> swords;
    public List<Sprite> minuses;
    public List<Sprite> divisors;
    /// <summary>
    /// Each entry holds a spawn position and whether to Yeet the card once it is created.
    /// </summary>
    public List<(Vector3, bool)> generating = new List<(Vector3, bool)>();

    //Private variables for internal functions
    private GameObject rendering;
 

    /// <summary>
    /// Each tag must exist in the scene, or GetComponent is called on null and throws. These
    /// lookups replace any references set in the inspector.
    /// </summary>
    void Awake()
    {
        //Finds the specific icons that need to be changed
        background = GameObject.FindGameObjectWithTag("Background").GetComponent<Image>();
        icon_one = GameObject.FindGameObjectWithTag("Icon1").GetComponent<Image>();
        icon_two = GameObject.FindGameObjectWithTag("Icon2").GetComponent<Image>();
        icon_three = GameObject.FindGameObjectWithTag("Icon3").GetComponent<Image>();
        icon_four = GameObject.FindGameObjectWithTag("Icon4").GetComponent<Image>();
        text = GameObject.FindGameObjectWithTag("Number").GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        //If card is in generation process
        if (rendering)
        {
            RenderCard();
        }
        //Generates card from top of list do first FIFO
        else if (generating.Count > 0)
        {
            // The queue head is built first, so requests are filled in the order GenCard received
            // them.
            rendering = GenCardAssets(generating[0].Item1);
            if(card_produced != null )
            {
                card_produced.Invoke(rendering);
            }
            if (generating[0].Item2)
            {
                // The throw starts from the spawn position given to GenCard.
                rendering.GetComponent<Card>().Yeet();
            }
            generating.RemoveAt(0);
        }
    }

    /// <summary>
    /// Only queues the request; the card appears on a later frame and gets its sprite one frame
    /// after that.
    /// </summary>
    public void GenCard(Vector3 location , bool should_yeet = true)
    {
        //Adds to generation of cards
        generating.Add((location, should_yeet));
    }

    GameObject GenCardAssets(Vector3 location)
    {
        GameObject instance = Instantiate(card_prefab, location, Quaternion.identity);
        //Grab card for generation
        Card card = instance.GetComponent<Card>();
        //Random Generate Cards
        card.number = UnityEngine.Random.Range(1, 22);
        card.color = (CardColor)UnityEngine.Random.Range(0, 4);
        //Random icon assignment based on weighting
        int whatCardAmount = UnityEngine.Random.Range(0, tier_one_weighting);
        Debug.Log(whatCardAmount);
        //hides icons 
        icon_one.enabled = false;
        icon_two.enabled = false;
        icon_three.enabled = false;
        icon_four.enabled = false;
        //Assignes the number to the text
        text.text = card.number.ToString();
        AddIcon(card);
        if (whatCardAmount < tier_two_weighting)
        {
            AddIcon(card);
        }
        if (whatCardAmount < tier_three_weighting)
        {
            AddIcon(card);
        }
        if (whatCardAmount < tier_four_weighting)
        {
            AddIcon(card);
        }

        //Assigns the sprites for different icons depending on how many
        int icon = 0;
        foreach (var item in card.icons)
        {
            // Incremented before the switch, so the first icon goes to image 1. An icon with an
            // empty sprite list still uses up its index and leaves that image hidden.
            icon++;
            switch (item)
            {
                //Each icon is only set when its list has sprites
                //All assignment scripts are effectively the same 
              

                case CardIcon.Heart:
                    if (hearts.Count > 0)
                    {
                        SetIcon(icon, hearts[UnityEngine.Random.Range(0, hearts.Count)]);
                    }
                    break;
                case CardIcon.Diamond:
                    if (diamonds.Count > 0)
                    {
                        SetIcon(icon, diamonds[UnityEngine.Random.Range(0, diamonds.Count)]);
                    }
                    break;
                case CardIcon.Spade:
                    if (spades.Count > 0)
                    {
                        SetIcon(icon, spades[UnityEngine.Random.Range(0, spades.Count)]);
                    }
                    break;
                case CardIcon.Club:
                    if (clubs.Count > 0)
                    {
                        SetIcon(icon, clubs[UnityEngine.Random.Range(0, clubs.Count)]);
                    }
                    break;
                case CardIcon.Rock:
                    if (rocks.Count > 0)
                    {
                        SetIcon(icon, rocks[UnityEngine.Random.Range(0, rocks.Count)]);
                    }
                    break;
                case CardIcon.Scissors:
                    if (scissors.Count > 0)
                    {
                        SetIcon(icon, scissors[UnityEngine.Random.Range(0, scissors.Count)]);
                    }
                    break;
                case CardIcon.Paper:
                    if (papers.Count > 0)
                    {
                        SetIcon(icon, papers[UnityEngine.Random.Range(0, papers.Count)]);
                    }
                    break;
                case CardIcon.Lizard:
                    if (lizards.Count > 0)
                    {
                        SetIcon(icon, lizards[UnityEngine.Random.Range(0, lizards.Count)]);
                    }
                    break;
                case CardIcon.Hand:
                    if (hands.Count > 0)
                    {
                        SetIcon(icon, hands[UnityEngine.Random.Range(0, hands.Count)]);
                    }
                    break;
                case CardIcon.Sword:
                    if (swords.Count > 0)
                    {
                        SetIcon(icon, swords[UnityEngine.Random.Range(0, swords.Count)]);
                    }
                    break;
                case CardIcon.Minus:
                    if (minuses.Count > 0)
                    {
                        SetIcon(icon, minuses[UnityEngine.Random.Range(0, minuses.Count)]);
                    }
                    break;
                case CardIcon.Division:
                    if (divisors.Count > 0)
                    {
                        SetIcon(icon, divisors[UnityEngine.Random.Range(0, divisors.Count)]);
                    }
                    break;
            }
        }
        //Assigns the colour data for the backgournd
        switch (card.color)
        {
            case CardColor.Red:
                // Any colour outside the four cases leaves the previous card's background in
                // place.
                background.color = new Color(0.925f, 0.125f, 0.125f, 1);
                break;
            case CardColor.Green:
                background.color = new Color(0.125f, 0.825f, 0.425f, 1);
                break;
            case CardColor.Blue:
                background.color = new Color(0.125f, 0.875f, 0.875f, 1);
                break;
            case CardColor.Yellow:
                background.color = new Color(0.955f, 0.955f, 0.125f, 1);
                break;
            default:
                break;
        }

        return instance;
    }

    void RenderCard()
    {
        //Gets card component from the card thats being generated
        SpriteRenderer instance_sprite = rendering.GetComponent<SpriteRenderer>();
       //Some cheeky texture rendering to get the raw image for card
        RenderTexture rt = RenderTexture.active;
        RenderTexture.active = card_texure_gen;
        // A new Texture2D is made for each card, so each card owns its own pixels. ReadPixels
        // reads from RenderTexture.active, and Apply uploads the result.
        Texture2D texture = new Texture2D(card_texure_gen.width, card_texure_gen.height);
        texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
        texture.Apply();
        RenderTexture.active = rt;

        // The pivot is at the centre, so the sprite is centred on the card's position.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f , 0.5f));
        // Clearing rendering lets the next queued card start on the following frame.
        instance_sprite.sprite = sprite;
        //WHAAA we finished
        rendering = null;
    }
    
    //Int to sprite conversion
    //A little weird but lets it be used in other assets if we want :O 
    void SetIcon(int _icon , Sprite _sprite)
    {
        // Only 1..4 map to images; any other index is ignored.
        switch (_icon)
        {
            case 1:
                icon_one.sprite = _sprite;
                icon_one.enabled = true;
                break;
            case 2:
                icon_two.sprite = _sprite;
                icon_two.enabled = true;
                break;
            case 3:
                icon_three.sprite = _sprite;
                icon_three.enabled = true;
                break;
            case 4:
                icon_four.sprite = _sprite;
                icon_four.enabled = true;
                break;
            default:
                break;
        }
    }

    void AddIcon( Card _card)
    {
        bool newIcon = false;
        // Rerolls until it finds an unused icon; a card holds at most 4 of the 12, so the loop
        // ends.
        while (!newIcon)
        {
            int iconNum = UnityEngine.Random.Range(0, 12);
            if (_card.icons.Contains((Card.CardIcon)iconNum) == false)
            {
                _card.icons.Add((Card.CardIcon)iconNum);
                newIcon = true;
            }
        }
    }
}
