/*
 * Checks the main menu's scene buttons, the music mute switch and version label, how the shared
 * music source follows scene loads, and scripts that act when their object is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class MenuTests
{
    [Fact]
    public void MenuLoadsScenesSwitchMutesMusicAndShowsVersion()
    {
        Reset();
        SceneManager.LoadScene(0);
        AudioSource music = Stats().GetComponent<AudioSource>();
        GameObject menu = Obj("menu");
        MenuSystem system = With<MenuSystem>(menu);
        With<Image>(menu);
        // The radio starts on and its change event calls ChangeMusic, so each switchState toggles
        // the music's mute.
        RadioButton radio = With<RadioButton>(menu, r => { r.isOn = true; r.onButton = new Sprite(); r.offButon = new Sprite(); r.onChangeState = new UnityEvent(); });
        radio.onChangeState.AddListener(system.ChangeMusic);
        Text version = Label();
        With<VersionShow>(version.gameObject);
        Run();

        radio.switchState();
        Assert.True(music.mute);
        radio.switchState();
        Assert.False(music.mute);
        Assert.Equal("1.0.0", version.text);

        // Build indexes follow Host's scene list: shop 4, stats 2, locations 1 and menu 0.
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
        Reset();
        SceneManager.LoadScene(0);
        AudioSource music = Stats().GetComponent<AudioSource>();
        AudioList list = AudioList.inst;
        // Loading the first location plays the first war clip; loading the levels scene goes back
        // to the menu clip.
        SceneManager.LoadScene(SelectScene.idLevelStart);
        Assert.Same(list.gameWar[0], music.clip);
        Assert.True(music.isPlaying);
        SceneManager.LoadScene(3);
        Assert.Same(list.menu, music.clip);
        list.stop();
        Assert.False(music.isPlaying);

        GameObject fade = Obj("fade");
        fade.SetActive(false);
        With<Image>(fade);
        // Enabling the fade starts it at alpha 0 and plays its start clip on the music source; 60
        // frames (1.2 s) complete it.
        EnabledScript script = With<EnabledScript>(fade, e => e.start = new AudioClip());
        fade.SetActive(true);
        Assert.Equal(0f, fade.GetComponent<Image>().color.a);
        Assert.Same(script.start, music.clip);
        Run(60);
        Assert.True(script.isDone());

        GameObject sound = Obj("sound");
        sound.SetActive(false);
        With<AudioSource>(sound, s => s.clip = new AudioClip());
        With<AutoPlayOnEnable>(sound);
        With<ParticleSystem>(sound);
        With<autoPlay>(sound);
        // Enabling the sound object makes both scripts start their component within one frame.
        sound.SetActive(true);
        Run();
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        Assert.True(sound.GetComponent<ParticleSystem>().isPlaying);
    }
}
