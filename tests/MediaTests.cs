/*
 * UI tests that drive the album and upload windows through the Harness helpers. Each test logs in,
 * taps entries in the main list and waits for the child form to appear. It then sets or reads that
 * form's controls on the UI thread and checks message texts, shown items or API results. The last
 * test stops the harness's api first and expects error codes instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace winmo_hyves.Tests
{
    public class MediaTests : Harness
    {
        [Test]
        public void AnAlbumOfMyAlbumsShowsItsPictures()
        {
            StartLoggedIn();
            Open("My Albums");
            Tap(List(main), Item(main, "Vakantie Texel"));
            Media media = WaitFor("the album", () => Find<Media>());
            Assert.IsTrue(Ui(() => Field<Panel>(main, "panel3").Visible));
            // The lambda yields null unless exactly three items are shown, so the wait does not
            // capture a partly filled list.
            List<string> pictures = WaitFor("the pictures", () => Ui(() => Shown(List(media)).Count == 3 ? Texts(Shown(List(media))) : null));
            Assert.AreEqual(new[] { "Strand|", "Vuurtoren|", "Zonsondergang|" }, pictures);
            // The thumbnail must be scaled to fit within the list's width.
            Assert.IsTrue(Ui(() => Item(media, "Strand").Thumbnail.Width <= List(media).Width));
        }

        [Test]
        public void UploadNeedsFileAndTitleAndAddsThePictureToTheUploadsAlbum()
        {
            StartLoggedIn();
            string file = Path.Combine(Folder, "upload.png");
            using (Bitmap picture = new Bitmap(20, 10))
            {
                // One red pixel keeps the saved PNG from being a blank bitmap for the byte
                // comparison below.
                picture.SetPixel(3, 4, Color.Red);
                picture.Save(file, ImageFormat.Png);
            }
            Tap(List(main), Item(main, "Upload image"));
            Uploader uploader = WaitFor("the upload window", () => Find<Uploader>());
            // Only the file is set at first, so the click must be rejected with the all-fields
            // message before the title is added.
            Post(() => { Field<TextBox>(uploader, "textBox1").Text = file; Field<Button>(uploader, "manilaButton2").PerformClick(); });
            Assert.AreEqual("Alle velden moeten ingevuld zijn.", CloseMessage(uploader));
            Post(() => { Field<TextBox>(uploader, "textBox2").Text = "Mijn foto"; Field<Button>(uploader, "manilaButton2").PerformClick(); });
            Assert.AreEqual("De afbeelding is verstuurd.", CloseMessage(uploader));
            Ui(() => { Field<MenuItem>(uploader, "menuItem1").PerformClick(); return 0; });

            // The uploads album, first in the list, now counts 2 images.
            Assert.AreEqual("Mobiele uploads|2 images", Texts(Open("My Albums"))[0]);
            // Album 101 is queried with the logged-in account's access token and secret; the
            // second media entry is the new upload.
            XmlDocument album = Main.CallApi(new List<string> { "ha_method=media.getByAlbum", "albumid=101", "oauth_token=jan-access-token" }, "jan-token-secret");
            XmlNodeList media = album.GetElementsByTagName("media");
            Assert.AreEqual("Mijn foto", media[1]["title"].InnerText);
            // The stored image must match the written file byte for byte.
            CollectionAssert.AreEqual(File.ReadAllBytes(file), new WebClient().DownloadData(media[1]["image"]["src"].InnerText));
        }

        [Test]
        public void MediaAndUploadShowACodeWhenTheApiFails()
        {
            StartLoggedIn();
            Open("My Albums");
            api.Stop();
            Tap(List(main), Item(main, "Vakantie Texel"));
            // With the API stopped, opening the album ends in a message with code M1.
            StringAssert.EndsWith("(Code:M1)", CloseMessage(WaitFor("the album", () => Find<Media>())));
            Post(() => Find<Media>().Close());
            // The menu is used only once main is enabled again after the album window closes.
            WaitFor("the main window", () => Ui(() => main.Enabled ? main : null));
            Ui(() => { Field<MenuItem>(main, "menuItem1").PerformClick(); return 0; });
            Tap(List(main), Item(main, "Upload image"));
            Uploader uploader = WaitFor("the upload window", () => Find<Uploader>());
            Post(() =>
            {
                // The assembly file holding Main serves as an existing file; the upload then fails
                // with code U1.
                Field<TextBox>(uploader, "textBox1").Text = typeof(Main).Assembly.Location;
                Field<TextBox>(uploader, "textBox2").Text = "Mijn foto";
                Field<Button>(uploader, "manilaButton2").PerformClick();
            });
            StringAssert.EndsWith("(Code:U1)", CloseMessage(uploader));
        }
    }
}
