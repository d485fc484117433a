using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Button MakeButton(string name) => Host.Make(name).With<Image>().AddComponent<Button>();

    [Fact]
    public void PauseFreezesTimePlayResumesAndRestartLoadsStart()
    {
        Engine.Clear();
        SceneManager.LoadScene("Level1");
        Engine.Frame();
        Button pause = MakeButton("Pause"), play = MakeButton("Play"), restart = MakeButton("Restart");
        Host.Make("PauseMenu")
            .With<Pause>(p => (p.pauseButton, p.playButton) = (pause, play))
            .With<Play>(p => (p.pauseButton, p.playButton) = (pause, play))
            .With<Restart>(r => (r.pauseButton, r.playButton, r.restartButton) = (pause, play, restart));
        play.gameObject.SetActive(false);
        Engine.Frame();

        pause.onClick.Invoke();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal((false, true), (pause.gameObject.activeSelf, play.gameObject.activeSelf));

        play.onClick.Invoke();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((true, false), (pause.gameObject.activeSelf, play.gameObject.activeSelf));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        pause.onClick.Invoke();
        restart.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Engine.Frame();
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }
}
