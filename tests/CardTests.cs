/*
 * Tests cards, slots and the card generator. The first test builds bare objects after Engine.Reset
 * and takes one slot through snapping, replacing, locking and pick-up. The others build the Sudoku
 * scene and step it with Wait to watch generated cards appear, icon counts follow the weightings,
 * and placed and thrown cards move.
 */
using System.Collections.Generic;
using System.Linq;
using InguzPings;
using UnityEngine;
using Xunit;

// The scene is shared by the whole engine stand-in, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CardTests
{
    /// <summary>
    /// The override lets the first test prove that a slot sets cardInSlot and card.slot before it
    /// calls OnCardAdded; otherwise added stays null and the check after the first drop fails.
    /// </summary>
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
        // A snapped card takes the slot's position with z set to -1, so (2, 3, 0) becomes (2, 3,
        // -1).
        Assert.Equal(new Vector3(2.0f, 3.0f, -1.0f), first.transform.position);
        Assert.False(first.IsYeeting());

        // An unlocked slot takes the new card and throws the old one back, clearing its link.
        // Released while it is still flying, first does not win the slot back.
        second.OnReleased(slot);
        Assert.Same(second, slot.cardInSlot);
        Assert.Null(first.slot);
        Assert.True(first.IsYeeting());
        first.OnReleased(slot);
        Assert.Same(second, slot.cardInSlot);

        // A locked slot keeps its card, so the third is never linked and is thrown instead.
        slot.locked = true;
        third.OnReleased(slot);
        Assert.Same(second, slot.cardInSlot);
        Assert.Null(third.slot);
        Assert.True(third.IsYeeting());

        second.OnPickedUp();
        Assert.Null(slot.cardInSlot);
        Assert.Null(second.slot);
    }

    [Fact]
    public void AskedForCardsComeOutOneAtATimeInOrderWithTheirOwnSpriteAndThrownWhenAsked()
    {
        Scene scene = Scene.Sudoku();
        CardGen gen = Object.FindObjectOfType<CardGen>();
        List<GameObject> produced = new List<GameObject>();
        gen.card_produced.AddListener(produced.Add);
        // false asks for a card that stays put, while the call without it gives a thrown card, as
        // the checks on first and second show.
        gen.GenCard(new Vector3(1.0f, 2.0f, 0.0f), false);
        gen.GenCard(new Vector3(3.0f, 4.0f, 0.0f));

        // After one frame only the first card exists, still without a sprite, which it gets a
        // frame later; the second card needs 0.04 seconds more.
        scene.Wait(Scene.frameTime);
        Card first = Assert.Single(produced).GetComponent<Card>();
        Assert.Equal(new Vector3(1.0f, 2.0f, 0.0f), first.transform.position);
        Assert.Null(first.sprite.sprite);
        scene.Wait(Scene.frameTime);
        Assert.NotNull(first.sprite.sprite);
        Assert.Single(produced);
        scene.Wait(0.04f);
        Card second = produced[1].GetComponent<Card>();
        Assert.NotSame(first.sprite.sprite, second.sprite.sprite);
        Assert.False(first.IsYeeting());
        Assert.True(second.IsYeeting());
        foreach (Card card in new[] { first, second })
        {
            Assert.InRange(card.number, 1, 21);
            Assert.InRange(card.icons.Distinct().Count(), 1, 4);
            Assert.Equal(card.icons.Count, card.icons.Distinct().Count());
        }
    }

    [Fact]
    public void TheWeightingsDecideHowManyIconsTheCardAndItsTemplateGet()
    {
        Scene scene = Scene.Sudoku();
        CardGen gen = Object.FindObjectOfType<CardGen>();
        // With every tier weighted like tier one, the card gets four distinct icons and the
        // template shows its fourth icon and the card's number. With tiers two to four at zero,
        // only one icon is used.
        gen.tier_two_weighting = gen.tier_three_weighting = gen.tier_four_weighting = gen.tier_one_weighting;
        gen.GenCard(new Vector3(0.0f, 0.0f, 0.0f), false);
        scene.Wait(Scene.frameTime);
        Card card = scene.PlayerCards()[0];
        Assert.Equal(4, card.icons.Distinct().Count());
        Assert.True(gen.icon_four.enabled);
        Assert.Equal(card.number.ToString(), gen.text.text);

        gen.tier_two_weighting = gen.tier_three_weighting = gen.tier_four_weighting = 0;
        gen.GenCard(new Vector3(0.0f, 0.0f, 0.0f), false);
        scene.Wait(0.04f);
        Assert.Single(scene.PlayerCards()[1].icons);
        Assert.True(gen.icon_one.enabled);
        Assert.False(gen.icon_two.enabled);
    }

    [Fact]
    public void APlacedCardFlipsInAndAThrownOneComesToRestInTheRingAroundTheDeck()
    {
        // The fixed seed makes the thrown card's landing spot repeat between runs.
        UnityEngine.Random.InitState(1);
        Scene scene = Scene.Sudoku();
        Card card = scene.PlaceCard(5);
        scene.Wait(Scene.frameTime);
        Assert.False(card.sprite.enabled);
        scene.Wait(0.3f);
        Assert.True(card.sprite.enabled);

        card.Yeet();
        // 0.24 seconds after Yeet the card is still flying; 0.3 seconds later it rests, at z = -1.
        scene.Wait(0.24f);
        Vector3 flying = card.transform.position;
        Assert.True(card.IsYeeting());
        scene.Wait(0.3f);
        Vector3 resting = card.transform.position;
        Assert.False(card.IsYeeting());
        Assert.NotEqual(flying, resting);
        Assert.Equal(-1.0f, resting.z);
        Vector3 offset = resting - GameManager.deckPos;
        // z is dropped so only the distance across the board is compared with the two radii.
        offset.z = 0.0f;
        float distance = (float)System.Math.Sqrt(offset.sqrMagnitude);
        Assert.InRange(distance, GameManager.deckRadius, GameManager.boardRadius);

        // A destroyed card leaves destroyPrefab, which removes itself later.
        Object.Destroy(card.gameObject);
        scene.Wait(Scene.frameTime);
        Assert.Equal(resting, Assert.Single(Object.FindObjectsOfType<SelfDestruct>()).transform.position);
    }
}
