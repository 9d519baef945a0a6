using UnityEngine;
using Xunit;

// The scene is shared by the whole engine stand-in, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CardTests
{
    private class RecordingSlot : CardSlot
    {
        public Card added;

        public override void OnCardAdded(Card card)
        {
            // Records the card only when both links are already set.
            added = cardInSlot == card && card.slot == this ? card : null;
        }
    }

    private static Card NewCard()
    {
        return new GameObject("card").AddComponent<Card>();
    }

    [Fact]
    public void DroppedCardsSnapIntoSlotsReplaceTheUnlockedOneAndAreThrownBackFromALockedOne()
    {
        Engine.Reset();
        Card first = NewCard();
        Card second = NewCard();
        Card third = NewCard();
        RecordingSlot slot = new GameObject("slot").AddComponent<RecordingSlot>();
        slot.transform.position = new Vector3(2.0f, 3.0f, 0.0f);

        first.OnReleased(slot);
        Assert.Same(first, slot.added);
        Assert.Equal(new Vector3(2.0f, 3.0f, -1.0f), first.transform.position);
        Assert.False(first.IsYeeting());

        second.OnReleased(slot);
        Assert.Same(second, slot.cardInSlot);
        Assert.Null(first.slot);
        Assert.True(first.IsYeeting());

        slot.locked = true;
        third.OnReleased(slot);
        Assert.Same(second, slot.cardInSlot);
        Assert.Null(third.slot);
        Assert.True(third.IsYeeting());

        second.OnPickedUp();
        Assert.Null(slot.cardInSlot);
        Assert.Null(second.slot);
    }
}
