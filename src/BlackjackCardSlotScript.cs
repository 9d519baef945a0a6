/*
 * A blackjack table slot whose card added and card removed callbacks are overridden with empty
 * bodies.
 */
using UnityEngine;

public class BlackjackCardSlotScript : CardSlot
{
    [SerializeField] private int slotNum;
    [SerializeField] private BlackjackScript blackjack;
    public override void OnCardAdded(Card card)
    {
       
    }

    public override void OnCardRemoved(Card card)
    {
       
    }
}
