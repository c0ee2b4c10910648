// Runs the program as Program starts it, on its own UI thread, against an in-process
// Hyves API stand-in that the program reaches through the proxy setting. tests/run.sh runs
// each test in a process of its own, which ends that run of the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using StedySoft.SenseSDK;

namespace winmo_hyves.Tests
{
    public abstract class Harness
    {
        protected HyvesApi.Server api;
        protected Main main;
        protected static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(Main).Assembly.GetName().CodeBase).LocalPath);
        protected static readonly string Config = Path.Combine(Folder, "config.xml");

        [SetUp]
        public void StartApi()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            api = new HyvesApi.Server(Path.Combine(Folder, "data.xml"));
            api.Start(port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            File.Delete(Config);
        }

        [TearDown]
        public void StopApi()
        {
            api.Stop();
            File.Delete(Config);
        }

        // A config.xml as Login writes it, for the account in the stand-in's data.
        protected static void WriteConfig(string token, string tokenSecret)
        {
            File.WriteAllText(Config, "<config><userinfo><token>" + Main.EncryptString(token, Main.ConfigPassphrase) + "</token><token_secret>"
                + Main.EncryptString(tokenSecret, Main.ConfigPassphrase) + "</token_secret><userid>1</userid></userinfo></config>");
        }

        protected Main StartProgram()
        {
            Thread ui = new Thread(delegate() { typeof(Main).Assembly.EntryPoint.Invoke(null, null); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            main = WaitFor("the main window", delegate { return Find<Main>(); });
            return main;
        }

        protected Main StartLoggedIn()
        {
            WriteConfig("jan-access-token", "jan-token-secret");
            StartProgram();
            WaitFor("the ten entries", delegate { return Ui(delegate { return Shown(List(main)).Count == 10 ? main : null; }); });
            return main;
        }

        protected static T WaitFor<T>(string what, Func<T> probe) where T : class
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(100))
            {
                T found = probe();
                if (found != null)
                    return found;
            }
            throw new TimeoutException("Waited in vain for " + what);
        }

        protected T Ui<T>(Func<T> action)
        {
            return (T)main.Invoke(action);
        }

        // For what opens a modal window or menu: it runs on the UI thread while the test goes on.
        protected void Post(MethodInvoker action)
        {
            main.BeginInvoke(action);
        }

        protected T Find<T>() where T : Form
        {
            return FindForm(delegate(Form form) { return form is T; }) as T;
        }

        protected Form FindForm(Predicate<Form> match)
        {
            Func<Form> find = delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (match(form) && form.Visible)
                        return form;
                }
                return null;
            };
            return main == null ? find() : Ui(find);
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        protected static SenseListControl List(Form form)
        {
            return Field<SenseListControl>(form, form is Main ? "senseListCtrl" : "senseListControl1");
        }

        protected static List<SenseListControl.ISenseListItem> Shown(SenseListControl list)
        {
            return (List<SenseListControl.ISenseListItem>)typeof(SenseListControl).GetProperty("Shown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list, null);
        }

        // A tap on the item as the list shows it: mouse down and up at its place.
        protected void Tap(SenseListControl list, SenseListControl.ISenseListItem item)
        {
            Post(delegate
            {
                int y = 0;
                foreach (SenseListControl.ISenseListItem shown in Shown(list))
                {
                    if (shown == item)
                        break;
                    y += shown.Height;
                }
                MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, 10, y + item.Height / 2, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { at });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { at });
            });
        }

        // Taps the item, waits for the menu that the tap opens and chooses an item of it as a user does.
        protected void TapAndChoose(Form form, SensePanelItem item, int menuItem)
        {
            ContextMenu menu = Field<ContextMenu>(form, "contextMenu1");
            int popups = 0;
            Ui(() => { menu.Popup += delegate { popups++; }; return 0; });
            Tap(List(form), item);
            WaitFor("the menu", () => popups > 0 ? menu : null);
            Post(delegate
            {
                object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu, null);
                tracker.GetType().GetMethod("ExecFocusedItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, new object[] { menu, menu.MenuItems[menuItem] });
            });
        }

        protected SensePanelItem Item(Form form, string primaryText)
        {
            return Ui(() => (SensePanelItem)Shown(List(form)).Find(item => item is SensePanelItem && ((SensePanelItem)item).PrimaryText == primaryText));
        }

        // Taps an entry of the main list and waits until its children show.
        protected List<SenseListControl.ISenseListItem> Open(string entry)
        {
            SensePanelMoreItem more = (SensePanelMoreItem)Item(main, entry);
            Tap(List(main), more);
            return WaitFor(entry, () => Ui(() => Shown(List(main)) == more.Children && more.Children.Count > 0 ? more.Children : null));
        }

        // "Primary|Secondary" of each item of the list, dividers left out.
        protected List<string> Texts(List<SenseListControl.ISenseListItem> items)
        {
            return Ui(() => items.FindAll(item => item is SensePanelItem).ConvertAll(item => ((SensePanelItem)item).PrimaryText + "|" + ((SensePanelItem)item).SecondaryText));
        }

        // Closes the message box that shows over the form under it, and gives its text
        // once that form takes input again.
        protected string CloseMessage(Form under)
        {
            Form box = WaitFor("a message", () => FindForm(form => form.GetType().Name == "MessageBoxForm"));
            string text = Ui(() => { box.Close(); return Field<string>(box, "msgbox_text"); });
            WaitFor("the message to close", () => Ui(() => under.Enabled ? under : null));
            return text;
        }
    }
}
