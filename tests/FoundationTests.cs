/*
 * Checks shared helpers the game uses outside the fight scenes. Each test builds the few objects
 * it needs, steps frames through Engine, and reads the result from those objects, from static game
 * data or from the lines Engine logs. SDK calls appear only as log lines, which Logged and
 * Engine.Logs search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class FoundationTests : GameTest
{
    [Fact]
    public void TermLookupFallsBackAndFormats()
    {
        // A term with an _AND or _WP suffix resolves to the same text as its base term, and an
        // unknown key comes back as the key itself.
        Assert.Equal("No video is available right now. Please try again later.", GUIUtils.GetTermTranslation("TIP_NOAD"));
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOAD"), GUIUtils.GetTermTranslation("TIP_NOAD_AND"));
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOGOLD"), GUIUtils.GetTermTranslation("TIP_NOGOLD_WP"));
        Assert.Equal("NO_SUCH_TERM", GUIUtils.GetTermTranslation("NO_SUCH_TERM"));
        var label = new GameObject("label").AddComponent<UILabel>();
        // SetTerm fills {0} with its argument: 42 gives "Score: 42".
        label.SetTerm("OVER_CURRENTSCORE", 42);
        Assert.Equal("Score: 42", label.text);
        // {0} has no argument to fill: the raw text comes back marked.
        Assert.Equal("Score: {0} [ERR]", GUIUtils.GetTermTranslation("OVER_CURRENTSCORE", new object[0]));
    }

    [Fact]
    public void TermWithEmptyTextIsMarked()
    {
        Directory.CreateDirectory(dataDir);
        // One row, BLANK, with empty text is written to the terms file, and dataDir is made the
        // resource path. BLANK_AND falls back to BLANK, and its empty text is marked.
        File.WriteAllText(Path.Combine(dataDir, "I2Terms.csv"), "BLANK,\n");
        Engine.ResourcesPath = dataDir;
        Assert.Equal("#Empty: BLANK_AND", GUIUtils.GetTermTranslation("BLANK_AND"));
    }

    [Fact]
    public void MusicKeepsFirstClipTogglesAndAlternatesHa()
    {
        GameObject cam = MainCamera();
        MusicMgr music = MusicMgr.Instance;
        music.IsPlay = true;
        var host = new GameObject("host");
        music.PlayMusci(host, "win");
        // A second PlayMusci on the same host keeps the first clip rather than replacing it.
        music.PlayMusci(host, "lose");
        Assert.Equal("win", host.GetComponent<AudioSource>().clip.name);

        music.ChangeMainMusic(0);
        Assert.True(cam.GetComponent<AudioSource>().isPlaying);
        // OnOff toggles the camera's main music: the first call stops it, and the second starts it
        // again even after a click sound.
        music.OnOff();
        Assert.False(cam.GetComponent<AudioSource>().isPlaying);
        music.AddClickMusic(host);
        music.OnOff();
        Assert.True(cam.GetComponent<AudioSource>().isPlaying);

        // The ha effect alternates between two objects, ha1 and ha2, each playing the clip of its
        // own name.
        music.PlayEffHa();
        music.PlayEffHa();
        music.PlayEffHa();
        Assert.Equal("ha1", GameObject.Find("ha1").GetComponent<AudioSource>().clip.name);
        Assert.Equal("ha2", GameObject.Find("ha2").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void StringToArrayListParsesEachType()
    {
        DrunkerFun f = DrunkerFun.Instance;
        // The second argument picks the element type: 0 int, 1 string, 2 float. Any other value,
        // such as 5, gives an empty list, and an empty string parsed as int throws
        // FormatException.
        Assert.Equal(new ArrayList { 1, 2, 3 }, f.StringToArrayList("1,2,3", 0));
        Assert.Equal(new ArrayList { "a", "b" }, f.StringToArrayList("a,b", 1));
        Assert.Equal(new ArrayList { 1.5f, 2f }, f.StringToArrayList("1.5,2", 2));
        Assert.Empty(f.StringToArrayList("1,2", 5));
        Assert.Throws<FormatException>(() => f.StringToArrayList("", 0));
    }

    [Fact]
    public void DictionaryGettersConvertOrFallBack()
    {
        var d = new Dictionary<string, object> { { "d", 2.9 }, { "s", "7" }, { "i", 3 }, { "b", "true" }, { "n", null } };
        // GetInt truncates the double 2.9 to 2 and parses the string "7". GetStringt returns the
        // default for a null value and the text form of 2.9 otherwise.
        Assert.Equal(2, d.GetInt("d"));
        Assert.Equal(7, d.GetInt("s"));
        Assert.Equal(-1, d.GetInt("i", -1));
        Assert.Equal(7f, d.GetFloat("s"));
        Assert.True(d.GetBool("b"));
        Assert.Equal("def", d.GetStringt("n", "def"));
        Assert.Equal("2.9", d.GetStringt("d"));
        // TryAdd leaves an existing key alone, so "s" keeps "7".
        d.TryAdd("s", "8");
        Assert.Equal("7", d.GetValue("s", null));
    }

    [Fact]
    public void ObjectBelowScreenIsRemovedTwoSecondsLater()
    {
        var falling = new GameObject("falling");
        falling.AddComponent<ILeaveScreen>();
        Engine.Step();
        Assert.True(falling);
        // Moving the object to y = -11 starts its removal: it still exists after 1.9 s and is gone
        // by 2.1 s.
        falling.transform.position = new Vector3(0, -11f, 0);
        Engine.Run(1.9f);
        Assert.True(falling);
        Engine.Run(0.2f);
        Assert.False(falling);
    }

    [Fact]
    public void CameraAndAlphaScriptsSetTheirValues()
    {
        GameObject cam = MainCamera();
        cam.AddComponent<CameraMgr>();
        var other = new GameObject("other").AddComponent<CanvasGroup>();
        other.alpha = 0.25f;
        var inverse = new GameObject("inverse").AddComponent<SetAlphaToInverseOfOtherAlpha>();
        Set(inverse, "otherCG", other);
        Engine.Step();
        // CameraMgr sets the orthographic size to 10.8, and the inverse alpha is 1 - 0.25 = 0.75.
        Assert.Equal(10.8f, cam.GetComponent<Camera>().orthographicSize);
        Assert.Equal(0.75f, inverse.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void WaitSpriteKeepsItsFadePlaying()
    {
        var sprite = new GameObject("wait");
        sprite.AddComponent<UISprite>();
        TweenAlpha tween = sprite.AddComponent<TweenAlpha>();
        tween.from = 1f; tween.to = 0f; tween.duration = 1f;
        // The tween starts disabled, yet WaitSpriteSelf fades the sprite: halfway through the 1 s
        // fade, alpha is near 0.5. After 1.5 s the tween is still enabled.
        tween.enabled = false;
        sprite.AddComponent<WaitSpriteSelf>();
        Engine.Run(0.5f);
        Assert.InRange(sprite.GetComponent<UISprite>().alpha, 0.4f, 0.6f);
        Engine.Run(1f);
        Assert.True(tween.enabled);
    }

    [Fact]
    public void EachFlipPlayableCopiesTheTemplate()
    {
        var clip = new SpineSkeletonFlipClip();
        clip.template.flipX = true;
        // Each CreatePlayable gives a separate behaviour with the template's flipX, and neither is
        // the template itself.
        var a = (ScriptPlayable<SpineSkeletonFlipBehaviour>)clip.CreatePlayable(new PlayableGraph(), null);
        var b = (ScriptPlayable<SpineSkeletonFlipBehaviour>)clip.CreatePlayable(new PlayableGraph(), null);
        Assert.True(a.GetBehaviour().flipX);
        Assert.NotSame(a.GetBehaviour(), b.GetBehaviour());
        Assert.NotSame(clip.template, a.GetBehaviour());
        Assert.Equal(UnityEngine.Timeline.ClipCaps.None, clip.clipCaps);
    }

    [Fact]
    public void GachaRowParsesAndShortRowThrows()
    {
        // Fields come from the row by index: 0 is the type, 1 the weight, 3 the buff time. A
        // two-item row throws IndexOutOfRangeException.
        var g = new GachaData(new[] { "score", "30", "2", "300" });
        Assert.Equal("score", g.Type);
        Assert.Equal(30, g.Weight);
        Assert.Equal(300f, g.BuffTime);
        Assert.Throws<IndexOutOfRangeException>(() => new GachaData(new[] { "score", "30" }));
    }

    [Fact]
    public void PushAndCancelReachTheSdk()
    {
        PushIconUtils.InitPushIcon();
        PushIconUtils.PushNotification("CountDownGacha", 3, 60, "ready");
        PushIconUtils.RemoveNotification("CountDownGacha", 3);
        // Each SDK call is logged with its name, id, delay in seconds and text.
        Assert.True(Logged("PushNotification CountDownGacha 3 in 60s: ready"));
        Assert.True(Logged("CancelNotification CountDownGacha 3"));
    }

    [Fact]
    public void AdDemoButtonsReachTheSdk()
    {
        new GameObject("demo").AddComponent<Yodo1Ads>();
        Engine.Step();
        // Two presses of the banner button set the banner's alignment once but show the banner
        // twice.
        Engine.ClickGUI("播放Banner");
        Engine.Step();
        Engine.ClickGUI("播放Banner");
        Engine.Step();
        Assert.Single(Engine.Logs.FindAll(l => l.Contains("SetBannerAlign")));
        Assert.Equal(2, Engine.Logs.FindAll(l => l.Contains("ShowBanner")).Count);

        // With the video flagged ready, the play button logs the end of the video and the
        // readiness button logs ready==True.
        Yodo1U3dAdvert.VideoReady = true;
        Engine.ClickGUI("播放视频广告");
        Engine.Step();
        Assert.True(Logged("视频广告播放完"));
        Engine.ClickGUI("是否有视频广告");
        Engine.Step();
        Assert.True(Logged("ready==True"));

        // After Escape the active scene is still the demo scene.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("Yodo1Demo", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
