/*
 * Checks collecting with E: acorns counted by AcornTaking, Liam's book, whose icon opens the book
 * panel, and pages, which count only once the book is held and are shown two per spread. Each test
 * places Owen beside an object, presses E, then reads scene objects, static flags and UI elements.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectingTests : GameTest
{
    private static List<BookPage> Pages => Get<BookManager>("BookManager").bookPages;

    private static void TakeBook()
    {
        Place(12, 0);
        Key("e");
    }

    /// <summary>
    /// Names of the textures on the left and right page elements; a page element with no texture
    /// gives null.
    /// </summary>
    private static (string, string) Spread() =>
        (Element("leftpage").style.backgroundImage.texture?.name, Element("rightpage").style.backgroundImage.texture?.name);

    [Fact]
    public void ECollectsEveryAcornInReachAndCountsThem()
    {
        var taking = Get<AcornTaking>("OwenOfficial");
        taking.enabled = false;
        taking.enabled = true;
        Key("e");
        Assert.Equal(0, taking.acornCount);
        // From here two of the three acorns are within reach, so one press takes both and leaves
        // Acorn3.
        Place(-7.75f, -5);
        Key("e");
        Assert.Equal(2, taking.acornCount);
        Assert.Null(Find("Acorn1"));
        Assert.Null(Find("Acorn2"));
        Assert.NotNull(Find("Acorn3"));
    }

    [Fact]
    public void ETakesLiamsBookWhoseIconOpensTheBookPanel()
    {
        Place(12, 0);
        Assert.True(Get<Outline>("LiamBook").enabled);
        Key("e");
        Assert.True(LiamBookCollector.HaveBook);
        Assert.Null(Find("LiamBook"));
        Assert.NotNull(Find("Particles(Clone)"));
        Ui("bookicon");
        Assert.True(Shown("LiamBookInterface"));
        Assert.False(Shown("bookicon"));
    }

    [Fact]
    public void APageIsIgnoredBeforeTheBookThenKeptInPageOrderWithABlinkingAlert()
    {
        PickUp("Page1");
        Assert.Empty(Pages);
        Assert.NotNull(Find("Page1"));
        TakeBook();
        PickUp("Page1");
        Assert.Null(Find("Page1"));
        Assert.True(Shown("alertLiamBook"));
        // Half a second on, 25 frames, the blinking alert is at opacity zero.
        Wait(0.5f);
        Assert.Equal(0f, Element("alertLiamBook").style.opacity);
        PickUp("Page2");
        Assert.Equal(new[] { 1, 3 }, Pages.Select(p => p.pageNumber));
        Wait(3.1f);
        Assert.False(Shown("alertLiamBook"));
    }

    [Fact]
    public void TheBookShowsTwoPagesASpreadTurnsUpToTheEndsAndCloses()
    {
        TakeBook();
        PickUp("Page1", "Page2", "Page3");
        Ui("bookicon");
        Assert.False(Shown("alertLiamBook"));
        Assert.False(Shown("container"));
        Assert.False(Shown("instruction"));
        Assert.Equal(("page 1", "page 2"), Spread());
        // With three pages the spreads are (1, 2) and (3, none), so this second press finds no
        // further spread and the view stays on page 3; likewise the second left press below stays
        // on pages 1 and 2.
        Ui("rightButton");
        Ui("rightButton");
        Assert.Equal(("page 3", null), Spread());
        Ui("leftButton");
        Ui("leftButton");
        Assert.Equal(("page 1", "page 2"), Spread());
        Ui("quit");
        Assert.False(Shown("LiamBookInterface"));
        Assert.True(Shown("bookicon"));
        Assert.True(Shown("container"));
    }
}
