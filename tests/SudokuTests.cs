/*
 * Tests the Sudoku board. The right cards in every slot solve it, which frees the cards and
 * removes the board and its slots, and every 30 seconds four thrown cards are dealt. Solution
 * works out the correct grid from the numbers shown on the board.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class SudokuTests
{
    // The one of the three solutions that every fixed number on the board agrees with.
    private static int[,] Solution(Sudoku sudoku)
    {
        Transform numbers = sudoku.canvas.transform;
        return new[] { "solution", "solution2", "solution3" }.Select(name => Engine.Get<int[,]>(sudoku, name)).Single(solution =>
            Enumerable.Range(0, numbers.childCount).All(i =>
            {
                Vector3 at = numbers.GetChild(i).localPosition;
                string number = numbers.GetChild(i).GetComponent<TextMeshProUGUI>().text;
                // Cells are 1.2 apart around the centre, so a number at local (-4.8, 2.4) is cell
                // [0, 6]. Single throws unless exactly one grid fits.
                return solution[(int)System.Math.Round(at.x / 1.2f) + 4, (int)System.Math.Round(at.y / 1.2f) + 4].ToString() == number;
            }));
    }

    [Fact]
    public void TheRightCardsSolveTheBoardWhichClearsItsSlotsAndRemovesItself()
    {
        UnityEngine.Random.InitState(1);
        Scene scene = Scene.Sudoku();
        scene.Wait(Scene.frameTime);
        SudokuCardSlot[] slots = Object.FindObjectsOfType<SudokuCardSlot>();
        Assert.InRange(slots.Length, 2, 7);
        int[,] solution = Solution(scene.sudoku);
        Card[] right = slots.Select(slot => scene.PlaceCard(solution[slot.slotX, slot.slotY])).ToArray();
        // n % 9 + 1 always gives a different number from 1 to 9: 4 gives 5 and 9 gives 1.
        Card wrong = scene.PlaceCard(solution[slots[0].slotX, slots[0].slotY] % 9 + 1);

        // Picked up again, the first card leaves its cell empty, and so does a wrong card.
        right[0].OnReleased(slots[0]);
        right[0].OnPickedUp();
        for (int i = 1; i < slots.Length; i++)
        {
            right[i].OnReleased(slots[i]);
        }
        wrong.OnReleased(slots[0]);
        scene.Wait(Scene.frameTime);
        // Only the first cell holds a wrong card, so the board is not solved yet.
        Assert.True(scene.sudoku);

        right[0].OnReleased(slots[0]);
        scene.Wait(Scene.frameTime);
        Assert.False(scene.sudoku);
        Assert.Empty(Object.FindObjectsOfType<SudokuCardSlot>());
        Assert.All(right, card => Assert.Null(card.slot));
        // Cards freed by solving keep the x of their slot.
        Assert.Equal(slots[1].transform.position.x, right[1].transform.position.x);
    }

    [Fact]
    public void EveryThirtySecondsItDealsFourThrownCards()
    {
        Scene scene = Scene.Sudoku();
        scene.Wait(29.9f);
        Assert.Empty(scene.PlayerCards());
        scene.Wait(0.3f);
        Assert.Equal(4, scene.PlayerCards().Count);
        Assert.All(scene.PlayerCards(), card => Assert.True(card.IsYeeting()));
        scene.Wait(30.0f);
        Assert.Equal(8, scene.PlayerCards().Count);
    }
}
