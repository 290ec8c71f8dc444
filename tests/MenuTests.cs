/*
 * Checks the main menu, the pause menu and its settings panel, music muting, footstep sound and a
 * dropdown sample scene, by clicking UI elements and pressing keys through GameTest, then reading
 * visibility, Time.timeScale, audio mute flags and text.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuOpensAndClosesSettingsStartsAndQuits()
    {
        Load("MainMenu");
        Ui("options");
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("menuParameters"));
        // While the settings panel is open the main menu's buttons are hidden, and a click on them
        // is refused.
        Assert.Equal("'commencer' is hidden", Host.ClickUI("commencer"));
        Ui("closeSettings");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("menuParameters"));
        Ui("commencer");
        Assert.NotNull(Find("OwenOfficial"));
        Load("MainMenu");
        Ui("quitter");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EscapePausesTheGameAndAgainResumesIt()
    {
        Get<OptionsMenu>("PauseMenu").enabled = false;
        Get<OptionsMenu>("PauseMenu").enabled = true;
        Vector3 start = At("OwenOfficial");
        Key("escape");
        Assert.True(Shown("menuOptions"));
        Assert.Equal(0f, Time.timeScale);
        Hold("w", 0.5f);
        // With the time scale at zero, half a second of holding W leaves Owen exactly where he
        // was.
        Assert.Equal(start, At("OwenOfficial"));
        Key("escape");
        Assert.False(Shown("menuOptions"));
        Hold("w", 0.5f);
        // Once play resumes, the same half second must carry him more than 2 units forward.
        Assert.True(At("OwenOfficial").z > start.z + 2);
    }

    [Fact]
    public void SettingsCloseBackToTheButtonsAndReprendreResumes()
    {
        Key("escape");
        Ui("Options");
        Assert.False(Shown("menuOptions"));
        Assert.True(Shown("menuParameters"));
        Ui("closeSettings");
        Assert.True(Shown("menuOptions"));
        Assert.False(Shown("menuParameters"));
        // Closing the settings returns to the pause buttons without resuming: time stays stopped.
        Assert.Equal(0f, Time.timeScale);
        Ui("Reprendre");
        Assert.False(Shown("menuOptions"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void QuitterLeavesToTheMainMenuAndTheNextGameIsNotPaused()
    {
        Key("escape");
        Ui("Quitter");
        Assert.NotNull(Find("MainMenu"));
        Ui("commencer");
        Hold("w", 1);
        // A new game started from the menu must run: a second of W has to bring Owen past z = -1.
        Assert.True(At("OwenOfficial").z > -1);
    }

    [Fact]
    public void EscapeMutesTheMusicAndAgainUnmutesIt()
    {
        var music = Get<AudioSource>("Music");
        Key("escape");
        Assert.True(music.mute);
        Key("escape");
        Assert.False(music.mute);
        var manager = Get<MusicManager>("Music");
        manager.enabled = false;
        Key("escape");
        Assert.False(music.mute);
        manager.enabled = true;
        // Mute flips with each escape the enabled manager sees rather than following the pause:
        // the press made while it was disabled is missed, so this press mutes again.
        Key("escape");
        Assert.True(music.mute);
    }

    [Fact]
    public void FootstepsSoundOnlyWhileAMoveKeyIsHeld()
    {
        var steps = Get<AudioSource>("OwenOfficial");
        Assert.True(steps.mute);
        Host.Press("d");
        Host.Frames(1);
        Assert.False(steps.mute);
        Host.Release("d");
        Host.Frames(1);
        Assert.True(steps.mute);
        var controler = Get<AudioControler>("OwenOfficial");
        controler.enabled = false;
        Host.Press("d");
        // With AudioControler disabled, nothing unmutes the footsteps.
        Host.Frames(1);
        Assert.True(steps.mute);
        Host.Release("d");
        Host.Frames(1);
        controler.enabled = true;
        Host.Press("d");
        Host.Frames(1);
        Assert.False(steps.mute);
    }

    [Fact]
    public void DropdownButtonAsksForASelectionThenShowsBothValues()
    {
        Load("DropdownSample");
        Ui("Button");
        // Both dropdowns still at value 0 count as no selection.
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("Text").text);
        Get<TMP_Dropdown>("Dropdown").value = 1;
        Get<TMP_Dropdown>("DropdownWithPlaceholder").value = 2;
        Ui("Button");
        Assert.Equal("Selected values:\n1 - 2", Get<TextMeshProUGUI>("Text").text);
    }
}
