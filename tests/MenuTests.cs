using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuLoadsScenesSwitchMutesMusicAndShowsVersion()
    {
        Host.Reset();
        SceneManager.LoadScene(0);
        AudioSource music = Host.Stats().GetComponent<AudioSource>();
        GameObject menu = Host.Obj("menu");
        MenuSystem system = Host.With<MenuSystem>(menu);
        Host.With<Image>(menu);
        RadioButton radio = Host.With<RadioButton>(menu, r => { r.isOn = true; r.onButton = new Sprite(); r.offButon = new Sprite(); r.onChangeState = new UnityEvent(); });
        radio.onChangeState.AddListener(system.ChangeMusic);
        Text version = Host.Label();
        Host.With<VersionShow>(version.gameObject);
        EngineHost.RunFrame(Host.Frame);

        radio.switchState();
        Assert.True(music.mute);
        Assert.Same(radio.offButon, menu.GetComponent<Image>().sprite);
        radio.switchState();
        Assert.False(music.mute);
        Assert.Equal("1.0.0", version.text);

        system.shopMenu();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        system.statsMenu();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        system.startGame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        system.MainMenu();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicFollowsLocationsAndScriptsPlayTheirClips()
    {
        Host.Reset();
        SceneManager.LoadScene(0);
        AudioSource music = Host.Stats().GetComponent<AudioSource>();
        AudioList list = AudioList.inst;
        SceneManager.LoadScene(SelectScene.idLevelStart);
        Assert.Same(list.gameWar[0], music.clip);
        Assert.True(music.isPlaying);
        SceneManager.LoadScene(3);
        Assert.Same(list.menu, music.clip);
        list.stop();
        Assert.False(music.isPlaying);

        GameObject fade = Host.Obj("fade");
        fade.SetActive(false);
        Host.With<Image>(fade);
        EnabledScript script = Host.With<EnabledScript>(fade, e => e.start = new AudioClip());
        fade.SetActive(true);
        Assert.Equal(0f, fade.GetComponent<Image>().color.a);
        Assert.Same(script.start, music.clip);
        EngineHost.RunFrames(60, Host.Frame);
        Assert.True(script.isDone());

        GameObject sound = Host.Obj("sound");
        sound.SetActive(false);
        Host.With<AudioSource>(sound, s => s.clip = new AudioClip());
        Host.With<AutoPlayOnEnable>(sound);
        Host.With<ParticleSystem>(sound);
        Host.With<autoPlay>(sound);
        sound.SetActive(true);
        EngineHost.RunFrame(Host.Frame);
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        Assert.True(sound.GetComponent<ParticleSystem>().isPlaying);
    }
}
