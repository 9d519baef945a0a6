/*
 * Checks that the tutorial text is opaque with overrideColorTags at 3 seconds, half faded at 4.5,
 * and removed just after 6.
 */
using TMPro;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TheTextFadesFromFullAtThreeSecondsAndIsRemovedAtSix()
    {
        Scene scene = Scene.Tutorial();
        TextMeshProUGUI text = scene.texts[0];
        scene.Wait(3.0f);
        Assert.Equal(1.0f, text.color.a, 3);
        Assert.True(text.overrideColorTags);
        scene.Wait(1.5f);
        Assert.Equal(0.5f, text.color.a, 3);
        scene.Wait(1.48f);
        Assert.True(text.gameObject);
        scene.Wait(Scene.frameTime);
        Assert.False(text.gameObject);
    }
}
