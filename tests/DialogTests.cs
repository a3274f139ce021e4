/*
 * Checks the dialog UI: chained DialogSystem frames that keep the HUD hidden until the last one is
 * clicked, CutScenes playing a named clip, and Parser running a text script through labels, eval
 * tags, music changes and return. Each script test builds its scene through Script, which resets
 * the world and wires the parser's UI before a first frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Layout;

public class DialogTests
{
    [Fact]
    public void DialogFramesOpenInTurnAndTheLastGivesControlBack()
    {
        Reset();
        GameObject root = Obj("dialog"), canvas = Obj("canvas", root.transform), hud = Obj("hud");
        // The enemy is marked as walked-to so that clearing the flag shows the last frame giving
        // control back.
        MovingAi enemy = EngineHost.Prefab("enemy").AddComponent<MovingAi>();
        enemy.isWalkedTo = true;
        // second starts inactive and is reached only through first's nextDialog; it holds the
        // spawn reference.
        GameObject second = Obj("second", canvas.transform), first = Obj("first", canvas.transform);
        With<Button>(second);
        With<DialogSystem>(second, d => { d.spawn = enemy; d.HUD = hud; });
        second.SetActive(false);
        With<Button>(first);
        With<DialogSystem>(first, d => { d.nextDialog = second; d.HUD = hud; });
        Run();
        // The HUD is hidden from the first frame while a dialog is open.
        Assert.False(hud.activeSelf);
        Click(first);
        Assert.True(second.activeSelf && !first.activeSelf);
        Run();
        // Clicking the last frame clears isWalkedTo, shows the HUD and deactivates the dialog's
        // root.
        Click(second);
        Assert.False(enemy.isWalkedTo);
        Assert.True(hud.activeSelf);
        Assert.False(root.activeSelf);

        // The same root is reused for CutScenes, with an Animator added for playAnim to drive.
        With<Animator>(root);
        CutScenes cut = With<CutScenes>(root);
        root.SetActive(true);
        Run();
        cut.playAnim("intro");
        Assert.True(cut.anim.GetCurrentAnimatorStateInfo(0).IsName("intro"));
    }

    /// <summary>
    /// Resets the world, then wires a Parser with the given script text and start label; the back
    /// canvas starts inactive so that return showing it can be seen, and boolVars["ready"] is what
    /// an [eval=ready] tag reads.
    /// </summary>
    static Parser Script(string text, string label)
    {
        Reset();
        Stats();
        GameObject bg = Obj("background");
        With<Image>(bg);
        With<EnabledScript>(bg);
        Parser parser = With<Parser>(Obj("parser"), p =>
        {
            p.asset = new TextAsset(text);
            p.textBar = Label();
            p.oldTextBar = Label();
            p.background = bg.GetComponent<Image>();
            p.oldBackground = With<Image>(Obj("old"));
            p.sprites = new[] { new Sprite() };
            p.BackCanvas = With<Canvas>(Obj("canvas"));
            p.onReturn = new UnityEvent();
            p.startLabelName = label;
            p.boolVars["ready"] = true;
        });
        parser.BackCanvas.gameObject.SetActive(false);
        Run();
        return parser;
    }

    [Fact]
    public void ParserRunsTheShippedScriptUntilReturn()
    {
        // The first line stays up and three frames do not advance it; a click moves it to
        // oldTextBar, sets the first background sprite and shows the next line with its eval
        // value.
        Parser parser = Script(Data("dialog.txt"), "start");
        int returned = 0;
        parser.onReturn.AddListener(() => returned++);
        Assert.Equal("Стой, путник!", parser.textBar.text);
        Run(3);
        Assert.Equal("Стой, путник!", parser.textBar.text);
        parser.click();
        Run(2);
        Assert.Same(parser.sprites[0], parser.background.sprite);
        Assert.Equal("Стой, путник!", parser.oldTextBar.text);
        Assert.Equal("Орки\nуже близко. Ты готов? True", parser.textBar.text);
        // The next click switches to the first scene-music clip; a frame later return fires once,
        // the war music plays, the back canvas shows and the parser is destroyed.
        parser.click();
        Run();
        Assert.Same(AudioList.inst.sceneMusic[0], statsSystem.Inst.GetComponent<AudioSource>().clip);
        Run();
        Assert.Equal(1, returned);
        Assert.Same(AudioList.inst.gameWar[0], statsSystem.Inst.GetComponent<AudioSource>().clip);
        Assert.True(parser.BackCanvas.gameObject.activeSelf);
        Assert.True(parser == null);
    }

    [Theory]
    [InlineData("a", "x False")]
    [InlineData("b", "y True True False")]
    public void ParserStartsAtItsLabelAndEvaluates(string label, string text)
    {
        // Each label prints its line and stops at its return: eval=false and eval=true print False
        // and True, a known variable prints its value and an unknown one prints False.
        Parser parser = Script("a/\nprint x [eval=false].\nreturn\nb/\nprint y [eval=true]. [eval=ready] [eval=unknown].\nreturn", label);
        Assert.Equal(text, parser.textBar.text);
    }
}
