/*
 * Drives the Blackjack scene by moving simulated time forward with Wait and checking positions,
 * open slots, card counts and the table text. Arrived seeds Random with 1 so the deal repeats,
 * then waits 4.1 seconds. That is the 2.06 plus 2.04 seconds after which the first test finds the
 * hand in place and the slots open.
 */
using UnityEngine;
using Xunit;

public class BlackjackTests
{
    private static Scene Arrived()
    {
        UnityEngine.Random.InitState(1);
        Scene scene = Scene.Blackjack();
        scene.Wait(4.1f);
        return scene;
    }

    [Fact]
    public void TheTableThenTheHandSlideInAndTheSlotsOpenWithBeatThis()
    {
        Scene scene = Scene.Blackjack();
        GameObject table = Engine.Get<GameObject>(Object.FindObjectOfType<BlackjackScript>(), "table");
        scene.Wait(2.06f);
        Assert.Equal(new Vector3(0.0f, 0.0f, 0.0f), table.transform.position);
        Assert.False(scene.Slots()[0].gameObject.activeSelf);
        scene.Wait(2.04f);
        Assert.Equal(new Vector3(0.0f, 4.0f, 0.0f), Object.FindObjectOfType<BlackjackHandScript>().transform.position);
        Assert.True(scene.Slots()[0].gameObject.activeSelf);
        Assert.True(scene.Slots()[1].gameObject.activeSelf);
        Assert.Equal("Beat this", scene.texts[0].text);
    }

    [Fact]
    public void EachResultGivesItsTextAndDoesToTheCardsWhatItSaysThenTheHandComesBack()
    {
        Scene scene = Arrived();
        // Against the dealer's 20.
        Play(scene, 11, 11, "Hah you bust", true, 2);
        // Traced totals: 22 busts, 19 loses and 20 draws, and these three throw the cards back.
        // The bust and the loss then deal two, while the draw and the win at 21 deal none.
        Play(scene, 9, 10, "You lost", true, 2);
        Play(scene, 10, 10, "Darn a draw", true, 0);
        Play(scene, 10, 11, "You won", false, 0);
    }

    /// <summary>
    /// Sets both dealer cards to 10, drops two new cards into the two slots and checks the result
    /// one frame later. dealt is how many cards the player has gained 0.1 seconds after that.
    /// </summary>
    private static void Play(Scene scene, int first, int second, string text, bool thrown, int dealt)
    {
        scene.dealerCards[0].number = 10;
        scene.dealerCards[1].number = 10;
        Card card = scene.PlaceCard(first);
        Card other = scene.PlaceCard(second);
        int cards = scene.PlayerCards().Count;
        card.OnReleased(scene.Slots()[0]);
        other.OnReleased(scene.Slots()[1]);
        scene.Wait(Scene.frameTime);
        Assert.Equal(text, scene.texts[0].text);
        Assert.Equal(thrown, card.IsYeeting());
        Assert.Null(scene.Slots()[0].cardInSlot);
        Assert.False(scene.Slots()[0].gameObject.activeSelf);
        Assert.Null(card.slot);
        if (!thrown)
        {
            // A kept card stays where slot 0 placed it, at z = -1 as snapped cards sit.
            Assert.Equal(new Vector3(-1.5f, 0.0f, -1.0f), card.transform.position);
        }
        scene.Wait(0.1f);
        Assert.Equal(cards + dealt, scene.PlayerCards().Count);

        // After 4.1 more seconds the round has reset, and the dealer texts match the dealer cards'
        // numbers again.
        scene.Wait(4.1f);
        Assert.Equal("Beat this", scene.texts[0].text);
        Assert.True(scene.Slots()[0].gameObject.activeSelf);
        Assert.Equal(scene.dealerCards[0].number.ToString(), scene.dealerNumbers[0].text);
        Assert.Equal(scene.dealerCards[1].number.ToString(), scene.dealerNumbers[1].text);
    }

    [Fact]
    public void ThirtySecondsWithoutAPlayShakeTheHandThenThrowTheCardsBackAndDealTwo()
    {
        Scene scene = Arrived();
        Card card = scene.PlaceCard(5);
        card.OnReleased(scene.Slots()[0]);
        scene.Wait(29.9f);
        Assert.Equal("Beat this", scene.texts[0].text);
        Assert.NotEqual(new Vector3(0.0f, 4.0f, 0.0f), Object.FindObjectOfType<BlackjackHandScript>().transform.position);

        // At 30.1 seconds the timeout has fired, so the 3 counted next are the thrown card plus
        // the two dealt.
        scene.Wait(0.2f);
        Assert.Equal("Don't waste my time", scene.texts[0].text);
        Assert.True(card.IsYeeting());
        Assert.Null(scene.Slots()[0].cardInSlot);
        Assert.Null(card.slot);
        scene.Wait(0.1f);
        Assert.Equal(3, scene.PlayerCards().Count);
    }
}
