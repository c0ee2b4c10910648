using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using StedySoft.SenseSDK;

namespace winmo_hyves.Tests
{
    public class FriendsTests : Harness
    {
        private Form2 OpenFriends()
        {
            StartLoggedIn();
            Tap(List(main), Item(main, "Friends"));
            Form2 friends = WaitFor("the friends window", () => Find<Form2>());
            // The list fills after the window appears, and Item looks only among the items shown.
            // So any tap made before the count reaches 50 would find no "Anouk Peeters" to tap.
            WaitFor("the first page", () => Ui(() => Shown(List(friends)).Count == 50 ? friends : null));
            return friends;
        }

        private void Choose(Form2 friends, int menuItem)
        {
            // menuItem indexes contextMenu1 of the friends window: 0 leads to the Profile window
            // and 1 to the Albums window, as the tests below use it.
            TapAndChoose(friends, Item(friends, "Anouk Peeters"), menuItem);
        }

        [Test]
        public void FriendsShowFiftyAPageAndTheNumberBoxGoesToAnother()
        {
            Form2 friends = OpenFriends();
            List<string> first = Texts(Ui(() => Shown(List(friends))));
            Assert.AreEqual("Anouk Peeters|Hyver sinds: 1-1-2010", first[0]);
            Assert.AreEqual(2, Ui(() => Field<NumericUpDown>(friends, "numericUpDown1").Maximum));

            // Post returns at once, so the test thread is not held while the page loads; the
            // WaitFor below is what notices that the second page has replaced the first.
            Post(() => { Field<NumericUpDown>(friends, "numericUpDown1").Value = 2; Field<Button>(friends, "manilaButton1").PerformClick(); });
            List<string> second = WaitFor("the second page", () => Ui(() => Shown(List(friends)).Count == 5 ? Texts(Shown(List(friends))) : null));
            // FindAll keeps the second-page entries that also appear on the first page, so this
            // fails if any friend shows on both pages.
            CollectionAssert.IsEmpty(second.FindAll(first.Contains));
        }

        [Test]
        public void ProfileShowsTheChosenFriend()
        {
            Form2 friends = OpenFriends();
            Choose(friends, 0);
            Profile profile = WaitFor("the profile", () => Find<Profile>());
            WaitFor("the friend's name", () => Item(profile, "Anouk (23)"));
            Assert.IsNotNull(Item(profile, "Belgie"));
            // Nederland is what the logged-in user's own profile shows, so its absence shows the
            // window holds the chosen friend rather than the user.
            Assert.IsNull(Item(profile, "Nederland"));
        }

        [Test]
        public void AlbumsListTheChosenFriendsAlbums()
        {
            Form2 friends = OpenFriends();
            Choose(friends, 1);
            Albums albums = WaitFor("the albums", () => Find<Albums>());
            Assert.AreEqual(new[] { "Zomer 2010|2 images" }, WaitFor("the friend's albums", () => Ui(() => Shown(List(albums)).Count > 0 ? Texts(Shown(List(albums))) : null)));
        }

        [Test]
        public void ProfileAndAlbumsShowACodeWhenTheApiFails()
        {
            Form2 friends = OpenFriends();
            // The friends list is already loaded, so only the profile and albums loads that follow
            // fail, and each window reports its own code, P2 and A2.
            api.Stop();
            Choose(friends, 0);
            StringAssert.EndsWith("(Code:P2)", CloseMessage(WaitFor("the profile", () => Find<Profile>())));
            Post(() => Find<Profile>().Close());
            // The second choice is tapped only once the friends window is enabled again after the
            // profile closes, so the tap reaches it.
            WaitFor("the friends window", () => Ui(() => friends.Enabled ? friends : null));
            Choose(friends, 1);
            StringAssert.EndsWith("(Code:A2)", CloseMessage(WaitFor("the albums", () => Find<Albums>())));
        }
    }
}
