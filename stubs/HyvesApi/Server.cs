// Stand-in for the Hyves API server (http://data.hyves-api.nl/), which is gone. The program
// reaches it through its proxy setting (http_proxy=http://127.0.0.1:PORT) and keeps its URLs.
// It checks the consumer key, the token and the HMAC-SHA1 signature as the program makes them,
// answers from data.xml in the element order the program reads, keeps new WWWs and uploads in
// memory, serves every picture URL it hands out, and has the sign-in page of the OAuth flow
// (a plain stand-in for the sign-in service: it checks the pair against data.xml).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace HyvesApi
{
    public class Server
    {
        public const string PictureUrl = "http://data.hyves-api.nl/pictures/";
        public const string UploadUrl = "http://data.hyves-api.nl/upload";
        public const string SignInUrl = "http://www.hyves.nl/api/authorize/login";

        private class ApiError : Exception
        {
            public int Status, Code;
            public ApiError(int status, int code, string message) : base(message) { Status = status; Code = code; }
        }

        private XmlDocument data = new XmlDocument();
        private XmlElement hyves;
        private HttpListener listener = new HttpListener();
        private Dictionary<string, string> requestTokens = new Dictionary<string, string>();
        private Dictionary<string, XmlElement> authorized = new Dictionary<string, XmlElement>();
        private Dictionary<string, XmlElement> uploadTokens = new Dictionary<string, XmlElement>();
        private Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
        private int nextId = 9000;

        public Server(string dataFile)
        {
            data.Load(dataFile);
            hyves = data.DocumentElement;
        }

        public static void Main(string[] args)
        {
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            new Server(dataFile).Start(int.Parse(args[0]));
            Console.WriteLine("Hyves API stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Handle(context); });
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string url = request.RawUrl.StartsWith("/") ? "http://" + request.UserHostName + request.RawUrl : request.RawUrl;
            int question = url.IndexOf('?');
            string address = question < 0 ? url : url.Substring(0, question);
            string query = question < 0 ? "" : url.Substring(question + 1);
            string path = new Uri(address).AbsolutePath;
            string type = "text/xml; charset=utf-8";
            byte[] body;
            try
            {
                lock (this)
                {
                    if (path.StartsWith("/pictures/"))
                    {
                        type = "image/png";
                        body = Picture(Path.GetFileNameWithoutExtension(path));
                    }
                    else if (path == "/upload")
                    {
                        MemoryStream picture = new MemoryStream();
                        request.InputStream.CopyTo(picture);
                        body = Upload(Parse(query), picture.ToArray());
                    }
                    else if (path.StartsWith("/api/authorize"))
                    {
                        type = "text/html; charset=utf-8";
                        body = Encoding.UTF8.GetBytes(SignIn(Parse(query), request.HttpMethod == "POST" ? Parse(new StreamReader(request.InputStream).ReadToEnd()) : null));
                    }
                    else
                        body = Encoding.UTF8.GetBytes(Api(address, query).OuterXml);
                }
            }
            catch (Exception e)
            {
                ApiError error = e as ApiError ?? new ApiError(500, 9, e.Message);
                context.Response.StatusCode = error.Status;
                type = "text/xml; charset=utf-8";
                body = Encoding.UTF8.GetBytes("<error_result><error_code>" + error.Code + "</error_code><error_message>"
                    + System.Security.SecurityElement.Escape(error.Message) + "</error_message></error_result>");
            }
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // The API's own encoding (the program's UrlEncode): these characters, "%" first.
        public static string UrlEncode(string s)
        {
            foreach (char c in "%&/+=!\"#$'()*,:;<>?@`")
                s = s.Replace(c.ToString(), "%" + ((int)c).ToString("X2"));
            return s;
        }

        private static Dictionary<string, string> Parse(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                    values[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            }
            return values;
        }

        private static string Get(Dictionary<string, string> values, string name)
        {
            string value;
            if (!values.TryGetValue(name, out value) || value == "")
                throw new ApiError(400, 5, "Missing parameter: " + name);
            return value;
        }

        #region OAuth

        private XmlElement Api(string address, string query)
        {
            Dictionary<string, string> values = Parse(query);
            if (!values.ContainsKey("oauth_consumer_key") || values["oauth_consumer_key"] != hyves.GetAttribute("consumer_key"))
                throw new ApiError(401, 1, "Invalid consumer key");
            string method = Get(values, "ha_method");
            string tokenSecret = "";
            XmlElement user = null;
            if (method != "auth.requesttoken")
            {
                string token = Get(values, "oauth_token");
                if (method == "auth.accesstoken")
                {
                    if (!requestTokens.TryGetValue(token, out tokenSecret))
                        throw new ApiError(401, 2, "Invalid request token");
                }
                else
                {
                    user = (XmlElement)hyves.SelectSingleNode("user[@token='" + token.Replace("'", "") + "']");
                    if (user == null)
                        throw new ApiError(401, 2, "Invalid access token");
                    tokenSecret = user.GetAttribute("token_secret");
                }
            }

            // The base string as the program builds it: every pair but the signature, as sent, sorted.
            List<string> pairs = new List<string>(query.Split('&'));
            string signature = pairs.Find(delegate(string pair) { return pair.StartsWith("oauth_signature="); });
            pairs.Remove(signature);
            pairs.Sort();
            string baseString = "GET&" + UrlEncode(address) + "&" + UrlEncode(string.Join("&", pairs.ToArray()));
            HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(hyves.GetAttribute("consumer_secret") + "&" + UrlEncode(tokenSecret)));
            string expected = UrlEncode(Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString))));
            if (signature != "oauth_signature=" + expected)
                throw new ApiError(401, 3, "Invalid signature");

            return Call(new XmlDocument(), method, values, user);
        }

        private string SignIn(Dictionary<string, string> values, Dictionary<string, string> form)
        {
            if (form == null)
                return "<html><body><form method=\"post\" action=\"" + SignInUrl + "?oauth_token=" + Get(values, "oauth_token")
                    + "\"><input name=\"username\"/><input type=\"password\" name=\"password\"/><input type=\"submit\" value=\"Inloggen\"/></form></body></html>";
            string token = Get(values, "oauth_token");
            if (!requestTokens.ContainsKey(token))
                throw new ApiError(401, 2, "Invalid request token");
            foreach (XmlElement user in hyves.SelectNodes("user[@username]"))
            {
                if (user.GetAttribute("username") == Get(form, "username") && user.GetAttribute("password") == Get(form, "password"))
                {
                    authorized[token] = user;
                    return "<html><body>Toegang verleend.</body></html>";
                }
            }
            throw new ApiError(403, 6, "Gebruikersnaam of wachtwoord onjuist");
        }

        private static string NewToken()
        {
            byte[] random = new byte[12];
            new RNGCryptoServiceProvider().GetBytes(random);
            return BitConverter.ToString(random).Replace("-", "").ToLower();
        }

        #endregion

        #region Methods

        private XmlElement Call(XmlDocument doc, string method, Dictionary<string, string> values, XmlElement me)
        {
            XmlElement root = doc.CreateElement(method.Replace('.', '_') + "_result");
            if (doc.DocumentElement == null)
                doc.AppendChild(root);
            List<XmlElement> items = new List<XmlElement>();
            switch (method)
            {
                case "batch.process":
                    List<XmlElement> answers = new List<XmlElement>();
                    foreach (string request in Get(values, "request").Split(','))
                    {
                        Dictionary<string, string> sub = Parse(request);
                        foreach (string name in new List<string>(sub.Keys))
                        {
                            Match reference = Regex.Match(sub[name], @"^(\d+)\((\w+)\)$");
                            if (reference.Success)
                                sub[name] = Collect(answers[int.Parse(reference.Groups[1].Value)], reference.Groups[2].Value);
                        }
                        answers.Add(Call(doc, Get(sub, "ha_method"), sub, me));
                    }
                    foreach (XmlElement answer in answers)
                        root.AppendChild(answer);
                    return root;
                case "users.getLoggedin":
                    root.AppendChild(User(doc, me, ""));
                    return root;
                case "users.get":
                    foreach (string id in Get(values, "userid").Split(','))
                        root.AppendChild(User(doc, Find("user", "userid", id), ""));
                    return root;
                case "users.getFriendsByLoggedinSorted":
                    SortedDictionary<string, XmlElement> sorted = new SortedDictionary<string, XmlElement>();
                    foreach (XmlElement friend in me.SelectNodes("friend"))
                    {
                        XmlElement user = Find("user", "userid", friend.GetAttribute("userid"));
                        sorted[user.GetAttribute("firstname") + " " + user.GetAttribute("lastname") + " " + user.GetAttribute("userid")] = User(doc, user, friend.GetAttribute("since"));
                    }
                    items.AddRange(sorted.Values);
                    break;
                case "pings.getByTargetUser":
                    foreach (XmlElement ping in Find("user", "userid", Get(values, "target_userid")).SelectNodes("ping"))
                        items.Add(Element(doc, "ping", "pingid", Id(ping), "body", ping.GetAttribute("body"), "userid", ping.GetAttribute("from"),
                            "target_userid", ((XmlElement)ping.ParentNode).GetAttribute("userid"), "created", ping.GetAttribute("created")));
                    break;
                case "users.getScraps":
                    foreach (XmlElement scrap in Find("user", "userid", Get(values, "target_userid")).SelectNodes("scrap"))
                        items.Add(Element(doc, "scrap", "scrapid", Id(scrap), "userid", scrap.GetAttribute("from"),
                            "target_userid", ((XmlElement)scrap.ParentNode).GetAttribute("userid"), "body", scrap.GetAttribute("body"), "created", scrap.GetAttribute("created")));
                    break;
                case "buzz.getForFriends":
                    foreach (XmlElement friend in me.SelectNodes("friend"))
                    {
                        foreach (XmlElement buzz in Find("user", "userid", friend.GetAttribute("userid")).SelectNodes("buzz"))
                        {
                            XmlElement creator = Element(doc, "creator", "nickname", "", "displayname", "", "creator_userid", friend.GetAttribute("userid"));
                            XmlElement target = Element(doc, "target", "objectid", "", "objecttype", buzz.GetAttribute("type"), "title", buzz.GetAttribute("title"));
                            XmlElement item = Element(doc, "buzz", "buzzid", Id(buzz), "type", buzz.GetAttribute("type"));
                            item.AppendChild(target);
                            item.AppendChild(creator);
                            Add(item, "created", buzz.GetAttribute("created"), "url", "", "visibility", "friend", "title", buzz.GetAttribute("title"), "text", buzz.GetAttribute("text"));
                            items.Add(item);
                        }
                    }
                    break;
                case "albums.getByUser":
                    foreach (XmlElement album in Find("user", "userid", Get(values, "userid")).SelectNodes("album"))
                        items.Add(Element(doc, "album", "albumid", album.GetAttribute("albumid"), "title", album.GetAttribute("title"),
                            "mediacount", album.SelectNodes("picture").Count.ToString(), "userid", ((XmlElement)album.ParentNode).GetAttribute("userid")));
                    break;
                case "media.getByAlbum":
                    foreach (XmlElement picture in Find("user/album", "albumid", Get(values, "albumid")).SelectNodes("picture"))
                        items.Add(Media(doc, "media", picture.GetAttribute("mediaid"), picture.GetAttribute("title"), "media" + picture.GetAttribute("mediaid")));
                    break;
                case "wwws.getByUser":
                    List<XmlElement> wwws = new List<XmlElement>();
                    foreach (XmlElement www in Find("user", "userid", Get(values, "userid")).SelectNodes("www"))
                        wwws.Add(www);
                    wwws.Sort(delegate(XmlElement a, XmlElement b) { return long.Parse(b.GetAttribute("created")).CompareTo(long.Parse(a.GetAttribute("created"))); });
                    foreach (XmlElement www in wwws)
                        items.Add(Www(doc, www));
                    break;
                case "wwws.create":
                    XmlElement created = data.CreateElement("www");
                    created.SetAttribute("wwwid", (nextId++).ToString());
                    created.SetAttribute("emotion", Get(values, "emotion"));
                    created.SetAttribute("where", Get(values, "where"));
                    created.SetAttribute("visibility", Get(values, "visibility"));
                    created.SetAttribute("created", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString());
                    me.AppendChild(created);
                    root.AppendChild(Www(doc, created));
                    return root;
                case "hubs.getByUser":
                    foreach (XmlElement hub in Find("user", "userid", Get(values, "userid")).SelectNodes("hub"))
                    {
                        XmlElement item = Element(doc, "hub", "hubid", hub.GetAttribute("hubid"), "hubtype", "group", "hubcategoryid", "", "title", hub.GetAttribute("title"),
                            "description", "", "url", "", "mobileurl", "", "membercount", "", "created", "", "scrapscount", "");
                        item.AppendChild(Media(doc, "profilepicture", hub.GetAttribute("hubid"), hub.GetAttribute("title"), "hub" + hub.GetAttribute("hubid")));
                        items.Add(item);
                    }
                    break;
                case "media.getUploadToken":
                    string uploadToken = NewToken();
                    uploadTokens[uploadToken] = me;
                    Add(root, "token", uploadToken, "url", UploadUrl);
                    return root;
                case "auth.requesttoken":
                    string requestToken = NewToken();
                    requestTokens[requestToken] = NewToken();
                    Add(root, "oauth_token", requestToken, "oauth_token_secret", requestTokens[requestToken]);
                    return root;
                case "auth.accesstoken":
                    XmlElement account;
                    if (!authorized.TryGetValue(values["oauth_token"], out account))
                        throw new ApiError(401, 7, "Request token not authorized");
                    requestTokens.Remove(values["oauth_token"]);
                    authorized.Remove(values["oauth_token"]);
                    Add(root, "oauth_token", account.GetAttribute("token"), "oauth_token_secret", account.GetAttribute("token_secret"), "userid", account.GetAttribute("userid"));
                    return root;
                default:
                    throw new ApiError(400, 4, "Unknown method: " + method);
            }
            return Page(root, items, values);
        }

        private static XmlElement Page(XmlElement root, List<XmlElement> items, Dictionary<string, string> values)
        {
            string value;
            int perPage = values.TryGetValue("ha_resultsperpage", out value) ? int.Parse(value) : Math.Max(1, items.Count);
            int page = values.TryGetValue("ha_page", out value) ? int.Parse(value) : 1;
            for (int i = (page - 1) * perPage; i < Math.Min(items.Count, page * perPage); i++)
                root.AppendChild(items[i]);
            XmlElement info = root.OwnerDocument.CreateElement("info");
            Add(info, "totalresults", items.Count.ToString(), "resultsperpage", perPage.ToString(),
                "totalpages", Math.Max(1, (items.Count + perPage - 1) / perPage).ToString(), "currentpage", page.ToString());
            root.AppendChild(info);
            return root;
        }

        // The values of every element of that name in an earlier answer of a batch: N(field).
        private static string Collect(XmlElement answer, string field)
        {
            List<string> found = new List<string>();
            foreach (XmlNode node in answer.GetElementsByTagName(field))
            {
                if (!found.Contains(node.InnerText))
                    found.Add(node.InnerText);
            }
            return string.Join(",", found.ToArray());
        }

        private XmlElement Find(string path, string attribute, string id)
        {
            XmlElement found = (XmlElement)hyves.SelectSingleNode(path + "[@" + attribute + "='" + id.Replace("'", "") + "']");
            if (found == null)
                throw new ApiError(404, 8, "Not found: " + attribute + " " + id);
            return found;
        }

        private static string Id(XmlElement element)
        {
            return ((XmlElement)element.ParentNode).GetAttribute("userid") + element.Name + element.SelectNodes("preceding-sibling::" + element.Name).Count;
        }

        #endregion

        #region Answers in the program's element order

        private static XmlElement Add(XmlElement parent, params string[] namesAndTexts)
        {
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                parent.AppendChild(parent.OwnerDocument.CreateElement(namesAndTexts[i])).InnerText = namesAndTexts[i + 1];
            return parent;
        }

        private static XmlElement Element(XmlDocument doc, string name, params string[] namesAndTexts)
        {
            return Add(doc.CreateElement(name), namesAndTexts);
        }

        private XmlElement User(XmlDocument doc, XmlElement user, string friendSince)
        {
            string id = user.GetAttribute("userid");
            string[] birthday = user.GetAttribute("birthday").Split('-');
            XmlElement result = Element(doc, "user", "userid", id, "nickname", user.GetAttribute("firstname").ToLower() + id,
                "url", "", "firstname", user.GetAttribute("firstname"), "lastname", user.GetAttribute("lastname"),
                "gender", "", "mobileurl", "", "friendscount", user.SelectNodes("friend").Count.ToString());
            Add(result.AppendChild(doc.CreateElement("birthday")) as XmlElement, "day", birthday[0], "month", birthday.Length > 2 ? birthday[1] : "", "year", birthday.Length > 2 ? birthday[2] : "");
            Add(result, "age", user.GetAttribute("age"), "relationtype", "", "usertypes", "", "friendssince", friendSince,
                "scrapscount", user.SelectNodes("scrap").Count.ToString(), "testimonialscount", "0", "created", user.GetAttribute("created"), "respectscount", "0",
                "commentscount", "0", "onmymind", user.GetAttribute("onmymind"), "aboutme", "");
            result.AppendChild(Media(doc, "profilepicture", id, user.GetAttribute("firstname"), "user" + id));
            XmlElement whitespaces = (XmlElement)result.AppendChild(doc.CreateElement("whitespaces"));
            foreach (XmlElement whitespace in user.SelectNodes("whitespace"))
                whitespaces.AppendChild(Element(doc, "whitespace", "title", whitespace.GetAttribute("title"), "body", whitespace.GetAttribute("body")));
            return Add(result, "tags", "", "geolocation", "", "countryname", user.GetAttribute("country"), "cityname", user.GetAttribute("city"),
                "profilevisible", "true", "scrapsvisible", "true", "fancylayouttag", "", "viewscount", user.GetAttribute("views"));
        }

        // A media element: its 13th child (square_extralarge) has the picture URL as its 3rd child.
        private static XmlElement Media(XmlDocument doc, string name, string mediaid, string title, string picture)
        {
            XmlElement media = Element(doc, name, "mediaid", mediaid, "albumid", "", "title", title, "description", "", "mediatype", "image", "created", "");
            foreach (string size in new string[] { "icon_small", "icon_medium", "icon_large", "image", "image_fullscreen", "square_large", "square_extralarge" })
                media.AppendChild(Element(doc, size, "width", "", "height", "", "src", PictureUrl + picture + ".png"));
            return media;
        }

        private static XmlElement Www(XmlDocument doc, XmlElement www)
        {
            return Element(doc, "www", "wwwid", www.GetAttribute("wwwid"), "emotion", www.GetAttribute("emotion"), "where", www.GetAttribute("where"),
                "userid", ((XmlElement)www.ParentNode).GetAttribute("userid"), "visibility", www.GetAttribute("visibility"), "url", "", "created", www.GetAttribute("created"));
        }

        #endregion

        #region Pictures and uploads

        // An uploaded picture as it was sent; any other picture is drawn: a coloured square with its name.
        private byte[] Picture(string name)
        {
            byte[] uploaded;
            if (uploads.TryGetValue(name, out uploaded))
                return uploaded;
            bool large = name.StartsWith("media");
            using (Bitmap bitmap = new Bitmap(large ? 640 : 96, large ? 480 : 96))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (MemoryStream png = new MemoryStream())
            {
                g.Clear(Color.FromArgb(name.GetHashCode() | unchecked((int)0xFF404040)));
                g.DrawString(name, SystemFonts.DefaultFont, Brushes.White, 4, 4);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        private byte[] Upload(Dictionary<string, string> values, byte[] picture)
        {
            XmlElement user;
            if (!uploadTokens.TryGetValue(Get(values, "token"), out user))
                throw new ApiError(401, 2, "Invalid upload token");
            uploadTokens.Remove(values["token"]);
            if (picture.Length == 0)
                throw new ApiError(400, 5, "Missing parameter: file");
            XmlElement album = (XmlElement)user.SelectSingleNode("album[@uploads='true']");
            XmlElement media = data.CreateElement("picture");
            media.SetAttribute("mediaid", (nextId++).ToString());
            media.SetAttribute("title", Get(values, "title"));
            album.AppendChild(media);
            uploads["media" + media.GetAttribute("mediaid")] = picture;
            return Encoding.UTF8.GetBytes("<media_upload_result><mediaid>" + media.GetAttribute("mediaid") + "</mediaid></media_upload_result>");
        }

        #endregion
    }
}
