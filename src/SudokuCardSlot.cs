/*
 * Forwards cards added to or removed from one empty sudoku cell to its Sudoku, using the
 * coordinates and owner that Sudoku assigned when creating the slot; any card is accepted.
 */
using UnityEngine;

public class SudokuCardSlot : CardSlot
{
    [SerializeField] public int slotX;
    [SerializeField] public int slotY;

    [SerializeField] public Sudoku sudoku;

    public override void OnCardAdded(Card card)
    {
        Debug.Log("Adding card...");
        base.OnCardAdded(card);

        sudoku.AddCard(card, slotX, slotY);
    }

    public override void OnCardRemoved(Card card)
    {
        base.OnCardRemoved(card);

        sudoku.RemoveCard(slotX, slotY);
    }

    public override bool CanAcceptCard(Card card)
    {
        return true;
    }
}
