/*
 * Exercises an alphanumeric slider: the 27-label letter column it builds, the mapping between a
 * focused section and the slider value, dimming of inactive sections, and GetSection lookups by
 * text and by index, including unknown and past-the-end input. It also checks that Palette
 * gradients return a stop's colour at that stop and a mix between two stops.
 */
using UnityEngine;
using Xunit;

public class UiTests : EngineTest
{
    private static UIAlphanumericSlider StartedSlider()
    {
        UIAlphanumericSlider slider = Scenes.Slider();
        EngineLoop.Frame();
        return slider;
    }

    [Fact]
    public void SliderBuildsTheLetterColumnAndMapsFocusToItsValue()
    {
        UIAlphanumericSlider slider = StartedSlider();

        Transform grid = slider.Grid.transform;
        Assert.Equal(27, grid.childCount);
        Assert.Equal(10f, slider.Grid.cellHeight);
        Assert.Equal("A", grid.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("#", grid.GetChild(26).GetComponent<UILabel>().text);
        // Child 13 lies at 13 × cellHeight 10 below the top, which gives -130.
        Assert.Equal(-130f, grid.GetChild(13).localPosition.y);
        slider.focus = UIAlphanumericSlider.GetSection("N");
        // Section 13 of the 0–26 range maps to 13 / 26 = 0.5.
        Assert.Equal(0.5f, slider.Slider.sliderValue);
        Assert.Equal(13, slider.focus);
    }

    [Fact]
    public void SliderPinsTheEndsAndDimsInactiveSections()
    {
        UIAlphanumericSlider slider = StartedSlider();

        slider.focus = 0;
        Assert.Equal(0f, slider.Slider.sliderValue);
        slider.focus = 26;
        Assert.Equal(1f, slider.Slider.sliderValue);
        slider.SetSectionActive(1, false);
        // An inactive section's label is dimmed to alpha 0.5 and restored to 1 when it is made
        // active again.
        Assert.Equal(0.5f, slider.Grid.transform.GetChild(1).GetComponent<UILabel>().alpha);
        Assert.False(slider.IsSectionActive(1));
        slider.SetSectionActive(1);
        Assert.Equal(1f, slider.Grid.transform.GetChild(1).GetComponent<UILabel>().alpha);
        Assert.True(slider.IsSectionActive(1));
        // Index 27 is past the last section, so it is reported as inactive.
        Assert.False(slider.IsSectionActive(27));
    }

    [Fact]
    public void GetSectionAnswersUnknownAndPastTheEndInput()
    {
        Assert.Equal(-1, UIAlphanumericSlider.GetSection("?"));
        Assert.Equal(-1, UIAlphanumericSlider.GetSection(""));
        Assert.Equal(-1, UIAlphanumericSlider.GetSection((string)null));
        Assert.Equal("#", UIAlphanumericSlider.GetSection(26));
        Assert.Null(UIAlphanumericSlider.GetSection(27));
    }

    [Fact]
    public void GradientGivesAStopsColourOnItAndTheMixBetweenTwo()
    {
        Assert.Equal(Palette.FIRE6, (Color32)Palette.FIRE.Evaluate(0f));
        Assert.Equal(Palette.FIRE3, (Color32)Palette.FIRE.Evaluate(0.6f));
        Assert.Equal(Palette.FIRE1, (Color32)Palette.FIRE.Evaluate(1f));
        Color halfway = Palette.METAL.Evaluate(0.2f);
        // At 0.2 each channel should be the mean of two 0–255 values, for example (72 + 150) / 2 /
        // 255 for red, checked to four decimal places.
        Assert.Equal((72 + 150) / 510f, halfway.r, 4);
        Assert.Equal((43 + 96) / 510f, halfway.g, 4);
        // An input beyond 1 still gives a stop colour, RG5, rather than an out-of-range result.
        Assert.Equal(Palette.RG5, (Color32)Palette.RG.Evaluate(1.5f));
    }
}
