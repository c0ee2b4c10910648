using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using StedySoft.SenseSDK;

namespace winmo_hyves.Tests
{
    public class MainTests : Harness
    {
        [Test]
        public void StartShowsTheTenEntries()
        {
            StartLoggedIn();
            // Entries without secondary text read "Name|" because Texts joins PrimaryText, "|" and
            // a null SecondaryText, which concatenates as empty.
            Assert.AreEqual(new[] { "Pings|", "Scraps|", "Buzz|", "My Albums|", "Hyves|", "WWW's|", "Profile|", "Friends|", "Create new WWW|", "Upload image|" },
                Texts(Ui(() => Shown(List(main)))));
        }

        [Test]
        public void PingsShowSenderAndTextAndATapOpensTheSendersProfile()
        {
            StartLoggedIn();
            List<SenseListControl.ISenseListItem> pings = Open("Pings");
            Assert.AreEqual(new[] { "Sanne|Hoi Jan! Zin in het weekend?", "Klaas|Ping!" }, Texts(pings));

            SensePanelItem sanne = Item(main, "Sanne");
            TapAndChoose(main, sanne, 0);
            // TapAndChoose waits for the menu before choosing, and the thumbnail is already set
            // when the test checks it, so the sender's picture has loaded by the time the menu
            // shows.
            Assert.IsNotNull(Ui(() => sanne.Thumbnail));
            Profile profile = WaitFor("the profile", () => Find<Profile>());
            WaitFor("the sender's name", () => Item(profile, "Sanne (24)"));
        }

        [Test]
        public void ATapWithoutNetworkShowsACodeAndStillTheMenu()
        {
            StartLoggedIn();
            Open("Pings");
            ContextMenu menu = Field<ContextMenu>(main, "contextMenu1");
            int popups = 0;
            // The Popup handler is added on the UI thread before the tap; Ui needs a value back,
            // hence the 0.
            Ui(() => { menu.Popup += delegate { popups++; }; return 0; });
            api.Stop();
            Tap(List(main), Item(main, "Sanne"));
            StringAssert.EndsWith("(Code:C1)", CloseMessage(main));
            // The tap without network first shows a message with code C1, and the menu still pops
            // up after that message closes.
            WaitFor("the menu", () => popups > 0 ? menu : null);
        }

        [Test]
        public void ScrapsHideGadgetsAndMedia()
        {
            StartLoggedIn();
            // Gadget and media parts of a scrap become markers, while a user's own "[gadget]" text
            // is kept as written.
            Assert.AreEqual(new[] { "Klaas|Leuk je gisteren weer te zien, tot snel!", "Anouk|[Gadget cannot be displayed]Kijk deze gadget ",
                "Sanne|[Media cannot be displayed]Mooie foto  van Texel!", "Bram|Welke [gadget] gebruik jij voor het weer?" }, Texts(Open("Scraps")));
        }

        [Test]
        public void BuzzShowsEachTypeWithoutMarkup()
        {
            StartLoggedIn();
            Assert.AreEqual(new[] { "Anouk|heeft nieuwe fotos geplaatst in de album Zomer 2010", "Anouk|is nu vrienden met Sanne", "Anouk|[Blog not supported yet.]",
                "Sanne|Blij @ Thuis", "Sanne|is lid geworden van Ajax supporters", "Sanne|is in de hangout: Cafe de Zaak",
                "Klaas|gaat naar het event: Koninginnedag", "Klaas|heeft gereageerd op een foto van Jan", "Klaas|[Gadget cannot be displayed.]",
                "Bram|Balen @ Werk :-", "Bram|Een tip van Bram" }, Texts(Open("Buzz")));
        }

        [Test]
        public void MyAlbumsCountTheirImages()
        {
            StartLoggedIn();
            Assert.AreEqual(new[] { "Mobiele uploads|1 images", "Vakantie Texel|3 images" }, Texts(Open("My Albums")));
        }

        [Test]
        public void HyvesListTheHubsAndATapLoadsItsPicture()
        {
            StartLoggedIn();
            Assert.AreEqual(new[] { "Ajax supporters|", "Studenten Amsterdam|" }, Texts(Open("Hyves")));
            SensePanelItem hub = Item(main, "Ajax supporters");
            Tap(List(main), hub);
            // WaitFor keeps probing until hub.Thumbnail is not null, which is when the first tap's
            // picture has loaded.
            WaitFor("the hub's picture", () => Ui(() => hub.Thumbnail));
            api.Stop();
            Tap(List(main), hub);
            // With the API stopped, the same tap on the hub reports code H2.
            StringAssert.EndsWith("(Code:H2)", CloseMessage(main));
        }

        [Test]
        public void WwwsShowNewestFirstWithADividerAfterIt()
        {
            StartLoggedIn();
            List<SenseListControl.ISenseListItem> wwws = Open("WWW's");
            // Dates show day-month-year and unpadded time parts, for example 20:0:0, and the
            // newest comes first.
            Assert.AreEqual(new[] { "WWW van: 25-10-2010 om 9:46:40|Moe maar voldaan @Kantoor", "WWW van: 13-10-2010 om 20:0:0|Blij @Vondelpark",
                "WWW van: 2-10-2010 om 6:13:20|Zin in vakantie @Thuis" }, Texts(wwws));
            // Index 2 counts in the raw list with dividers, unlike the Texts list above, which
            // leaves them out.
            Assert.IsInstanceOf<SensePanelDividerItem>(wwws[2]);
        }

        [Test]
        public void ProfileShowsTheLoggedInUser()
        {
            StartLoggedIn();
            Assert.AreEqual(new[] { "Jan (25)|Hyver sinds: 1-1-2008", "Nederland|", "Amsterdam|", "1234x bekeken.|", "1985-2-14|",
                "Over mij|Student informatica in Amsterdam, houdt van fietsen en fotografie.", "Muziek|Alles van Doe Maar tot Daft Punk." }, Texts(Open("Profile")));
        }

        [Test]
        public void BackReturnsToTheMainListAndTheMenuSaysExitAgain()
        {
            StartLoggedIn();
            Open("My Albums");
            MenuItem exit = Field<MenuItem>(main, "menuItem1");
            // menuItem1 reads Back while an entry's children are shown; clicking it brings back
            // the ten entries and the text Exit.
            Assert.AreEqual("Back", Ui(() => exit.Text));
            Ui(() => { exit.PerformClick(); return 0; });
            Assert.AreEqual(10, Ui(() => Shown(List(main)).Count));
            Assert.AreEqual("Exit", Ui(() => exit.Text));
        }

        [Test]
        public void CreateNewWwwSendsOnlyWithAllFieldsAndTheListShowsIt()
        {
            StartLoggedIn();
            TextBox what = Field<TextBox>(main, "textBox3"), where = Field<TextBox>(main, "textBox2");
            Button send = Field<Button>(main, "manilaButton1");
            Panel form = Field<Panel>(main, "panel2");
            Tap(List(main), Item(main, "Create new WWW"));
            WaitFor("the WWW form", () => Ui(() => form.Visible ? form : null));
            Post(() => { what.Text = "Aan het testen"; send.PerformClick(); });
            // Only the "what" box is filled, so the form refuses to send; after the message the
            // form hides.
            Assert.AreEqual("Alle velden moeten ingevuld zijn.", CloseMessage(main));
            WaitFor("the form to close", () => Ui(() => form.Visible ? null : form));

            Tap(List(main), Item(main, "Create new WWW"));
            WaitFor("the WWW form", () => Ui(() => form.Visible ? form : null));
            Post(() => { what.Text = "Aan het testen"; where.Text = "Op kantoor"; send.PerformClick(); });
            WaitFor("the WWW to be sent", () => Ui(() => form.Visible ? null : form));
            List<string> wwws = Texts(Open("WWW's"));
            // The three WWW's of the data plus the one just sent make four, and the new one heads
            // the list.
            Assert.AreEqual(4, wwws.Count);
            // The sent text is joined as what, " @", then where.
            StringAssert.EndsWith("|Aan het testen @Op kantoor", wwws[0]);
        }

        [Test]
        public void AWrongTokenSecretEndsInTheErrorMessage()
        {
            WriteConfig("jan-access-token", "not-the-secret");
            StartProgram();
            // The ten entries still show with a wrong secret, so the mismatch only surfaces at the
            // first API call, the pings.
            WaitFor("the ten entries", () => Ui(() => Shown(List(main)).Count == 10 ? main : null));
            Tap(List(main), Item(main, "Pings"));
            StringAssert.Contains("(401) Unauthorized. Code: Ping-1", CloseMessage(main));
            // After the 401 the list shows the Pings children, and that list stays empty.
            WaitFor("the empty list of pings", () => Ui(() => Shown(List(main)).Count == 0 ? main : null));
        }

        [Test]
        public void AboutShowsTheNameAndVersion()
        {
            StartLoggedIn();
            Post(() => Field<MenuItem>(main, "menuItem4").PerformClick());
            About about = WaitFor("the About window", () => Find<About>());
            Assert.AreEqual("WinMo Hyves", Ui(() => Field<Label>(about, "label1").Text));
            // The label carries the assembly's version, so this check follows any version change.
            Assert.AreEqual("Versie " + typeof(Main).Assembly.GetName().Version, Ui(() => Field<Label>(about, "label2").Text));
            Ui(() => { Field<MenuItem>(about, "menuItem1").PerformClick(); return 0; });
            // menuItem1 of the About window closes it, so Find no longer sees a visible About
            // form.
            Assert.IsNull(Find<About>());
        }
    }
}
