using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashSliderFillsThenSplashHidesForGood()
    {
        Program.Start();
        Slider slider = GameObject.Find("myslider").GetComponent<Slider>();
        Program.Run("wait 3");
        Assert.InRange(slider.value, 0.14f, 0.16f);
        Assert.True(UIManager.instance.SplashScreenPanel.activeSelf);
        Program.Run("wait 18");
        Assert.Equal(1f, slider.value);
        Assert.False(UIManager.instance.SplashScreenPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSplash"));
        Assert.True(UIManager.instance.startPanel.activeSelf);
    }
}
