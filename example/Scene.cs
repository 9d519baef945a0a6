/*
 * Builds each of the four scenes from code after clearing Engine's scene, creating GameObjects,
 * adding the game's components and filling their fields by name through Engine.Set, the way
 * loading a scene file would. The two card scenes share WithCards, which lays out the card
 * generator's tagged template and makes the card prefab that PlaceCard copies. A Scene instance
 * keeps only what Program reads or changes later. PlayerCards and Slots query the live scene on
 * every call, and Wait moves time on in fixed 0.02-second frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InguzPings;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as a scene file would, and keeps what the commands look at.
/// </summary>
public class Scene
{
    public const float frameTime = 0.02f;

    public GameObject cardPrefab;
    public Sprite placeholder;
    public Card[] dealerCards = new Card[0];
    public TextMeshProUGUI[] dealerNumbers = new TextMeshProUGUI[0];
    public List<TextMeshProUGUI> texts = new List<TextMeshProUGUI>();
    public Sudoku sudoku;
    public TowerDefense towerDefense;
    public List<GameObject> path;

    public static Scene Load(string name)
    {
        switch (name)
        {
            case "blackjack": return Blackjack();
            case "sudoku": return Sudoku();
            case "towerdefense": return TowerDefense();
            case "tutorial": return Tutorial();
            default: return null;
        }
    }

    public static Scene Blackjack()
    {
        Scene scene = WithCards();
        BlackjackScript blackjack = Make<BlackjackScript>("Blackjack", null);
        BlackjackHandScript hand = Make<BlackjackHandScript>("Hand", null);
        GameObject table = new GameObject("Table");
        // The table starts inactive, so neither it nor anything under it gets Awake, Start or
        // Update until something activates it.
        table.SetActive(false);
        Engine.Set(blackjack, "table", table);
        Engine.Set(blackjack, "tablePosStart", Point("TableStart", 0.0f, 12.0f, null));
        Engine.Set(blackjack, "tablePosEnd", Point("TableEnd", 0.0f, 0.0f, null));
        Engine.Set(blackjack, "hand", hand);
        Engine.Set(hand, "blackjack", blackjack);
        Engine.Set(hand, "handPosStart", Point("HandStart", 0.0f, 14.0f, null));
        Engine.Set(hand, "handPosEnd", Point("HandEnd", 0.0f, 4.0f, null));
        hand.transform.position = new Vector3(0.0f, 14.0f, 0.0f);
        scene.dealerCards = new Card[2];
        scene.dealerNumbers = new TextMeshProUGUI[2];
        for (int i = 0; i < 2; i++)
        {
            string number = (i + 1).ToString();
            // Dealer cards hang under the hand at local x -1 and 1, so they move with it: with the
            // hand at its start (0, 14) they sit at (-1, 14) and (1, 14).
            GameObject dealerCard = Point("DealerCard" + number, 2.0f * i - 1.0f, 0.0f, hand.transform);
            Make<TextMesh>("Text", dealerCard.transform);
            scene.dealerCards[i] = dealerCard.AddComponent<Card>();
            scene.dealerCards[i].icons = new List<Card.CardIcon>();
            scene.dealerNumbers[i] = Make<TextMeshProUGUI>("Number", dealerCard.transform);
            Engine.Set(hand, "card" + number, dealerCard);
            Engine.Set(blackjack, "enemyCard" + number, scene.dealerCards[i]);
            Engine.Set(blackjack, "cardText" + number, scene.dealerNumbers[i]);

            // Player slots sit at x -1.5 and 1.5 with slotNum 1 and 2, and start inactive.
            BlackjackCardSlotScript slot = Point("CardSlot" + number, 3.0f * i - 1.5f, 0.0f, null).AddComponent<BlackjackCardSlotScript>();
            slot.gameObject.SetActive(false);
            Engine.Set(slot, "slotNum", i + 1);
            Engine.Set(slot, "blackjack", blackjack);
            Engine.Set(blackjack, "cardSlot" + number, slot);
        }
        TextMeshProUGUI result = Make<TextMeshProUGUI>("Result", null);
        result.gameObject.SetActive(false);
        Engine.Set(blackjack, "text", result.gameObject);
        scene.texts.Add(result);
        return scene;
    }

    public static Scene Sudoku()
    {
        Scene scene = WithCards();
        scene.sudoku = Make<Sudoku>("Sudoku", null);
        scene.sudoku.canvas = Point("Canvas", 0.0f, 0.0f, scene.sudoku.transform);
        scene.sudoku.board = Point("Board", 0.0f, 0.0f, scene.sudoku.transform);
        // Make puts the template into the scene and Prefab takes it out again, so only copies of
        // it ever get frames.
        scene.sudoku.numberType = Engine.Prefab(Make<TextMeshProUGUI>("Number", null).gameObject);
        scene.sudoku.sudokuCardSlotType = Engine.Prefab(Make<SudokuCardSlot>("SudokuCardSlot", null).gameObject);
        return scene;
    }

    public static Scene TowerDefense()
    {
        Engine.Reset();
        Scene scene = new Scene();
        scene.towerDefense = Make<TowerDefense>("TowerDefense", null);
        Transform parent = scene.towerDefense.transform;
        // Enemies start at the origin; the last waypoint is the base.
        scene.path = new List<GameObject>
        {
            Point("Waypoint1", 40.0f, 0.0f, parent),
            Point("Waypoint2", 40.0f, 40.0f, parent),
            Point("Waypoint3", 80.0f, 40.0f, parent),
            Point("Base", 80.0f, 0.0f, parent)
        };
        // The same list object is passed, so scene.path and the script's moveTargets stay one
        // list.
        Engine.Set(scene.towerDefense, "moveTargets", scene.path);
        return scene;
    }

    public static Scene Tutorial()
    {
        Engine.Reset();
        Scene scene = new Scene();
        TextMeshProUGUI text = Make<TextMeshProUGUI>("Tutorial", null);
        text.text = "Drag the cards into the slots";
        text.gameObject.AddComponent<TUTORIALMAKESMEFEELGOOD>().text = text;
        text.gameObject.AddComponent<SelfDestruct>().selfdestruct_in = 6.0f;
        scene.texts.Add(text);
        return scene;
    }

    // The card generator with its UI template, and the card prefab.
    private static Scene WithCards()
    {
        // Reset comes before anything is made, because each new GameObject joins Engine's scene in
        // its constructor; clearing later would drop the objects just built.
        Engine.Reset();
        Scene scene = new Scene();
        scene.placeholder = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        CardGen gen = Make<CardGen>("CardGen", null);
        foreach (string tag in new[] { "Background", "Icon1", "Icon2", "Icon3", "Icon4" })
        {
            Make<Image>(tag, null).gameObject.tag = tag;
        }
        Make<TextMeshProUGUI>("Number", null).gameObject.tag = "Number";
        gen.card_texure_gen = new RenderTexture(256, 256, 24);
        gen.card_produced = new UnityEvent<GameObject>();
        // Each of these twelve fields gets a one-item list holding the shared placeholder; a name
        // CardGen lacks makes Engine.Set throw.
        foreach (string icons in new[] { "hearts", "diamonds", "spades", "clubs", "rocks", "scissors", "papers", "lizards", "hands", "swords", "minuses", "divisors" })
        {
            Engine.Set(gen, icons, new List<Sprite> { scene.placeholder });
        }

        Card card = Make<Card>("Card", null);
        card.gameObject.tag = "PlayerCard";
        card.sprite = card.gameObject.AddComponent<SpriteRenderer>();
        card.icons = new List<Card.CardIcon>();
        card.yeetCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
        card.destroyPrefab = Engine.Prefab(Make<SelfDestruct>("CardDestroyed", null).gameObject);
        scene.cardPrefab = gen.card_prefab = Engine.Prefab(card.gameObject);
        return scene;
    }

    private static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        return Point(name, 0.0f, 0.0f, parent).AddComponent<T>();
    }

    private static GameObject Point(string name, float x, float y, Transform parent)
    {
        GameObject point = new GameObject(name);
        point.transform.parent = parent;
        point.transform.localPosition = new Vector3(x, y, 0.0f);
        return point;
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds / 0.02 rounded, so 1 second runs 50 frames and 0.5 runs 25;
        // zero or negative runs none.
        for (int frame = 0; frame < Math.Round(seconds / frameTime); frame++)
        {
            Engine.Frame(frameTime);
        }
    }

    // A card with its art, laid on the table below the play area.
    public Card PlaceCard(int number)
    {
        // Cards fill nine columns from x -6 to 6 in 1.5 steps at y -7: with 0 cards the next goes
        // to -6, with 8 to 6, and the tenth wraps back to -6. The count includes cards already
        // moved into slots.
        Vector3 position = new Vector3(1.5f * (PlayerCards().Count % 9) - 6.0f, -7.0f, -1.0f);
        // The copy is not started, so its Awake and Start run on the next frame of Wait.
        Card card = UnityEngine.Object.Instantiate(cardPrefab, position, Quaternion.identity).GetComponent<Card>();
        card.number = number;
        card.sprite.sprite = placeholder;
        return card;
    }

    // Every card but the dealer's two, in the order they appeared.
    public List<Card> PlayerCards()
    {
        return UnityEngine.Object.FindObjectsOfType<Card>().Where(card => !dealerCards.Contains(card)).ToList();
    }

    public CardSlot[] Slots()
    {
        // true includes inactive slots, which keeps slot indices stable as slots are switched on
        // and off.
        return UnityEngine.Object.FindObjectsOfType<CardSlot>(true);
    }

    // At the start of the path, heading for the first waypoint.
    public TDEnemy AddEnemy(TDEnemy.Type type)
    {
        // The enemy is built with its type-taking constructor and attached directly, since
        // AddComponent can only call a parameterless one; it starts at the TowerDefense object's
        // own position.
        TDEnemy enemy = Engine.Attach(Point(type + "Enemy", 0.0f, 0.0f, towerDefense.transform), new TDEnemy(type));
        Engine.Set(enemy, "towerDefense", towerDefense);
        // path[0] is the first waypoint, (40, 0) relative to the TowerDefense object.
        Engine.Set(enemy, "currentMoveTarget", path[0]);
        return enemy;
    }
}
