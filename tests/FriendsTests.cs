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
            WaitFor("the first page", () => Ui(() => Shown(List(friends)).Count == 50 ? friends : null));
            return friends;
        }

        // Taps the first friend and chooses an item of the menu that the tap opens.
        private void Choose(Form2 friends, int menuItem)
        {
            ContextMenu menu = Field<ContextMenu>(friends, "contextMenu1");
            int popups = 0;
            Ui(() => { menu.Popup += delegate { popups++; }; return 0; });
            Tap(List(friends), Item(friends, "Anouk Peeters"));
            WaitFor("the menu", () => popups > 0 ? menu : null);
            Post(() => menu.MenuItems[menuItem].PerformClick());
        }

        [Test]
        public void FriendsShowFiftyAPageAndTheNumberBoxGoesToAnother()
        {
            Form2 friends = OpenFriends();
            List<string> first = Texts(Ui(() => Shown(List(friends))));
            Assert.AreEqual("Anouk Peeters|Hyver sinds: 1-1-2010", first[0]);
            Assert.AreEqual(2, Ui(() => Field<NumericUpDown>(friends, "numericUpDown1").Maximum));

            Post(() => { Field<NumericUpDown>(friends, "numericUpDown1").Value = 2; Field<Button>(friends, "manilaButton1").PerformClick(); });
            List<string> second = WaitFor("the second page", () => Ui(() => Shown(List(friends)).Count == 5 ? Texts(Shown(List(friends))) : null));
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
    }
}
