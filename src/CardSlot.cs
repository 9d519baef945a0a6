using UnityEngine;

/// <summary>
/// A place a card can be dropped on. Card and BlackjackScript set and clear cardInSlot.
/// </summary>
public class CardSlot : MonoBehaviour
{
    public Card cardInSlot;
    public bool locked;

    public virtual void OnCardAdded(Card card)
    {

    }

    public virtual void OnCardRemoved(Card card)
    {

    }

    public virtual bool CanAcceptCard(Card card)
    {
        return true;
    }

    /// <summary>
    /// Unlinks the card in the slot and leaves it where it lies.
    /// </summary>
    public void ClearSlot()
    {
        if (cardInSlot)
        {
            cardInSlot.slot = null;
        }
        cardInSlot = null;
    }
}
