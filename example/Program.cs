/*
 * Reads one command per line from standard input and drives a scene that Scene.Load builds,
 * printing only error messages and what show reports. Main checks the scene name and optional
 * seed, then hands each line's words to Run. Run validates them and calls Scene's methods, or
 * imitates a drag by calling a card's pick-up and release handlers. Card and slot numbers are
 * positions in the lists Scene returns at that moment, so they can shift as objects appear or are
 * destroyed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- SCENE [SEED], then one command a line: wait SECONDS, card NUMBER,
/// drop CARD SLOT, enemy easy|hard|boss, show.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Makes the 0.0-style formatting in Show use a dot as the decimal separator whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int seed = 0;
        // && binds tighter than ||, so this reads: one argument, or two with a whole-number seed.
        // Any other count, an unparsable seed such as "sudoku x", or an unknown scene name leaves
        // scene null.
        Scene scene = args.Length == 1 || args.Length == 2 && int.TryParse(args[1], out seed) ? Scene.Load(args[0]) : null;
        if (scene == null)
        {
            Console.WriteLine("usage: SCENE [SEED], where SCENE is blackjack, sudoku, towerdefense or tutorial");
            return 1;
        }
        if (args.Length == 2)
        {
            UnityEngine.Random.InitState(seed);
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // "  wait   0.5 " splits to [wait, 0.5]; a blank line gives no words and so the empty
            // command, which prints nothing.
            string answer = Run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
        }
        return 0;
    }

    // Carries out one command; says why when it can't.
    private static string Run(Scene scene, string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        // Every argument after the command becomes its value, or -1 when it is not a whole number
        // or is negative, so one Contains(-1) test rejects both; "drop 1 x" gives [1, -1].
        int[] numbers = words.Skip(1).Select(word => int.TryParse(word, out int number) && number >= 0 ? number : -1).ToArray();
        switch (command)
        {
            case "":
                return null;
            case "wait":
                if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return "wait takes SECONDS";
                }
                scene.Wait(seconds);
                return null;
            case "card":
                if (scene.cardPrefab == null)
                {
                    return "this scene has no cards";
                }
                if (words.Length != 2 || !int.TryParse(words[1], out int cardNumber))
                {
                    return "card takes NUMBER";
                }
                scene.PlaceCard(cardNumber);
                return null;
            case "drop":
                List<Card> cards = scene.PlayerCards();
                CardSlot[] slots = scene.Slots();
                if (words.Length != 3 || numbers.Contains(-1))
                {
                    return "drop takes CARD SLOT";
                }
                if (numbers[0] >= cards.Count)
                {
                    return "no card " + numbers[0];
                }
                if (numbers[1] >= slots.Length)
                {
                    return "no slot " + numbers[1];
                }
                // An inactive slot still has an index, since Slots() lists inactive ones too, but
                // a drop onto it is refused.
                if (!slots[numbers[1]].gameObject.activeSelf)
                {
                    return "slot " + numbers[1] + " is not active";
                }
                cards[numbers[0]].OnPickedUp();
                cards[numbers[0]].OnReleased(slots[numbers[1]]);
                return null;
            case "enemy":
                // The position in this array is cast to TDEnemy.Type, so easy, hard and boss
                // become 0, 1 and 2; a wrong word or word count gives -1.
                int type = Array.IndexOf(new[] { "easy", "hard", "boss" }, words.Length == 2 ? words[1] : "");
                if (!scene.towerDefense)
                {
                    return "there is no tower defense here";
                }
                if (type < 0)
                {
                    return "enemy takes easy, hard or boss";
                }
                scene.AddEnemy((TDEnemy.Type)type);
                return null;
            case "show":
                Show(scene);
                return null;
            default:
                return "unknown command " + command + ": wait, card, drop, enemy or show";
        }
    }

    // What the player would see.
    private static void Show(Scene scene)
    {
        foreach (TextMeshProUGUI text in scene.texts.Where(text => text && text.gameObject.activeSelf))
        {
            // Alpha is printed only when the text is not fully opaque, e.g. " alpha 0.50".
            Console.WriteLine("text \"" + text.text + "\"" + (text.color.a != 1.0f ? $" alpha {text.color.a:0.00}" : ""));
        }
        if (scene.dealerNumbers.Length > 0)
        {
            Console.WriteLine("dealer " + scene.dealerNumbers[0].text + " " + scene.dealerNumbers[1].text);
        }
        List<Card> cards = scene.PlayerCards();
        CardSlot[] slots = scene.Slots();
        for (int i = 0; i < cards.Count; i++)
        {
            Card card = cards[i];
            Vector3 at = card.transform.position;
            Console.WriteLine($"card {i}: {card.number} {card.color} [{string.Join(" ", card.icons)}] "
                + (card.sprite.sprite ? "sprite" : "no sprite") + $" at ({at.x:0.0}, {at.y:0.0}, {at.z:0.0}) "
                + (card.slot ? "in slot " + Array.IndexOf(slots, card.slot) : "no slot") + (card.IsYeeting() ? ", in flight" : ""));
        }
        // Indexed [x, y]; Sudoku slots fill it first and the number texts below fill only cells
        // still null, so a slot's mark wins over a number at the same spot.
        string[,] grid = new string[9, 9];
        for (int i = 0; i < slots.Length; i++)
        {
            CardSlot slot = slots[i];
            string cell = "";
            if (slot is SudokuCardSlot sudokuSlot)
            {
                cell = $" cell ({sudokuSlot.slotX}, {sudokuSlot.slotY})";
                grid[sudokuSlot.slotX, sudokuSlot.slotY] = slot.cardInSlot ? "[" + slot.cardInSlot.number + "]" : "_";
            }
            Console.WriteLine($"slot {i}: " + (slot.gameObject.activeSelf ? "active" : "inactive") + cell + ", "
                + (slot.cardInSlot ? "card " + cards.IndexOf(slot.cardInSlot) : "empty"));
        }
        if (scene.sudoku)
        {
            // Row 8 is the top of the board.
            Transform numbers = scene.sudoku.canvas.transform;
            for (int i = 0; i < numbers.childCount; i++)
            {
                Vector3 at = numbers.GetChild(i).localPosition;
                // Number texts are mapped back to cells by their local position in 1.2 steps
                // around the canvas centre: x = -4.8 gives -4 + 4 = column 0, and x = 2.4 gives 2
                // + 4 = column 6.
                int x = (int)Math.Round(at.x / 1.2f) + 4;
                int y = (int)Math.Round(at.y / 1.2f) + 4;
                grid[x, y] = grid[x, y] ?? numbers.GetChild(i).GetComponent<TextMeshProUGUI>().text;
            }
            for (int y = 8; y >= 0; y--)
            {
                Console.WriteLine(string.Join(" ", Enumerable.Range(0, 9).Select(x => (grid[x, y] ?? "").PadLeft(4))));
            }
        }
        if (scene.towerDefense)
        {
            Console.WriteLine("health " + Engine.Get<int>(scene.towerDefense, "currentHealth"));
            foreach (TDEnemy enemy in UnityEngine.Object.FindObjectsOfType<TDEnemy>())
            {
                Vector3 at = enemy.transform.position;
                Console.WriteLine($"enemy {Engine.Get<TDEnemy.Type>(enemy, "myType")} at ({at.x:0.0}, {at.y:0.0})");
            }
        }
        else if (scene.path != null)
        {
            // Only the towerdefense scene sets path, so reaching here there means its TowerDefense
            // component has been destroyed.
            Console.WriteLine("the tower defense is gone");
        }
    }
}
